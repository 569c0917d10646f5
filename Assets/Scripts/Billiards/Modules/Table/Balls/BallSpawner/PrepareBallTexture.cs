/*
 * Textures balls from the asset bundle named by the balls type. Init counts how many consecutively
 * numbered textures each group has and resets the group counters. PrepareBall gives the cue ball
 * the White texture and the eight ball the Black one, and cycles group balls through their
 * numbered textures in call order. Because Init resets the counters, calling Init and then
 * preparing the balls again in the same order gives every ball the same texture index as before.
 */
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Billiards.Modules.Table.Model;
using PoolPhysics.Balls;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Balls.BallSpawner
{
    public class PrepareBallTexture : IPrepareBall
    {
        private string bundleName;
        private int maxGroupA;
        private int maxGroupB;
        private int groupA;
        private int groupB;

        [Inject]
        public BilliardsAssetManager BilliardsAssetManager { get; set; }

        public void Init(string ballsType)
        {
            bundleName = ballsType;
            // Counting stops at the first missing name: if GroupA0 to GroupA6 exist and GroupA7
            // does not, maxGroupA is 7.
            maxGroupA = CalculateMaxTextureId("GroupA");
            maxGroupB = CalculateMaxTextureId("GroupB");
            groupA = groupB = 0;
        }

        public void PrepareBall(GameObject ballObject, BallModel ball_model)
        {
            if (ball_model.BallType == BallType.CueBall)
            {
                // Setting the texture through .material gives each renderer its own material
                // instance, so balls sharing a prefab do not share a texture.
                ballObject.GetComponentInChildren<MeshRenderer>().material.SetTexture("_MainTex", GetTexture("White"));
            }
            else if (ball_model.BallType == BallType.EightBall)
            {
                ballObject.GetComponentInChildren<MeshRenderer>().material.SetTexture("_MainTex", GetTexture("Black"));
            }
            else if (ball_model.BallType == BallType.GroupA)
            {
                ballObject.GetComponentInChildren<MeshRenderer>().material.SetTexture("_MainTex", GetTextureForGroup("GroupA", groupA));
                // Wraps around: with 7 textures, the eighth GroupA ball reuses GroupA0.
                groupA = (groupA + 1) % maxGroupA;
            }
            else if (ball_model.BallType == BallType.GroupB)
            {
                ballObject.GetComponentInChildren<MeshRenderer>().material.SetTexture("_MainTex", GetTextureForGroup("GroupB", groupB));
                groupB = (groupB + 1) % maxGroupB;
            }
        }

        /// <summary>
        /// Loads names prefix0, prefix1 and so on until one is missing, and returns that count; if
        /// prefix0 is missing it returns 0.
        /// </summary>
        private int CalculateMaxTextureId(string prefix)
        {
            int curr = 0;
            while (true)
            {
                Texture texture = GetTexture(prefix + curr.ToString());
                if (texture == null)
                {
                    return curr;
                }
                curr++;
            }
        }

        private Texture GetTexture(string name)
        {
            return BilliardsAssetManager.GetByName<Texture>(name, bundleName);
        }

        private Texture GetTextureForGroup(string name, int id)
        {
            return GetTexture(name + id.ToString());
        }
    }
}
