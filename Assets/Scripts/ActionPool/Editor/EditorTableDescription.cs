/*
 * Root component of a table built in the editor. Each getter collects one kind of component from
 * under its container object, which is assigned in the inspector; balls come from
 * EditorBallsManager instead. BeforStartSerilization gathers every element that carries an ID,
 * resets the ID generator, then hands each element the next ID in a fixed order: bands, surfaces,
 * holes, force fields, vector force fields, teleports, exploders. IDs are regenerated on every
 * call, so adding or reordering elements can change them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Assets.Scripts.ActionPool.Helpers;
using Assets.Scripts.Billiards.Modules.Lobby.GameConfig;

namespace ActionPool.Editor
{
    public class EditorTableDescription : MonoBehaviour
    {
        [SerializeField]
        private GameObject Bands;

        [SerializeField]
        private GameObject Surface;

        [SerializeField]
        private GameObject Holes;

        [SerializeField]
        private GameObject ForceFields;

        [SerializeField]
        private GameObject VectorConstForceFields;

        [SerializeField]
        private GameObject Teleports;

        [SerializeField]
        private GameObject Exploders;

        [SerializeField]
        private EditorBallsManager Balls;

        [SerializeField]
        private EditorGenerationID GenerationID;

        [SerializeField]
        public LevelType LevelType;


        public List<EditorBand> GetBands()
        {
            // Searches the Bands object and all its descendants; inactive ones are skipped because
            // includeInactive is not passed.
            var EditorBandList = Bands.GetComponentsInChildren<EditorBand>();
            return EditorBandList.ToList();
        }

        public List<EditorSurface> GetSurfaces()
        {
            var EditorSurfaceList = Surface.GetComponentsInChildren<EditorSurface>();
            return EditorSurfaceList.ToList();
        }

        public List<EditorHole> GetHoles()
        {
            var EditorHoleList = Holes.GetComponentsInChildren<EditorHole>();
            return EditorHoleList.ToList();
        }

        /// <summary>
        /// Balls are taken from EditorBallsManager and are left out of ID assignment.
        /// </summary>
        public List<EditorBall> GetBalls()
        {
            return Balls.GetBalls();
        }

        public List<EditorForceField> GetForceFields()
        {
            var EditorForceFieldList = ForceFields.GetComponentsInChildren<EditorForceField>();
            return EditorForceFieldList.ToList();
        }

        public List<EditorVectorConstForceField> GetVectorConstForceFields()
        {
            var EditorVectorConstForceFieldList = VectorConstForceFields.GetComponentsInChildren<EditorVectorConstForceField>();
            return EditorVectorConstForceFieldList.ToList();
        }

        public List<EditorTeleport> GetTeleports()
        {
            var EditorTeleportList = Teleports.GetComponentsInChildren<EditorTeleport>();
            return EditorTeleportList.ToList();
        }

        public List<EditorExploder> GetExploders()
        {
            var EditorExploderList = Exploders.GetComponentsInChildren<EditorExploder>();
            return EditorExploderList.ToList();
        }

        private List<ISetID> GetAllSetable()
        {
            List<ISetID> Res = new List<ISetID>();
            // The order of these AddRange calls decides which element receives which ID from the
            // generator, so reordering them changes the saved IDs.
            Res.AddRange(GetBands().ToArray());
            Res.AddRange(GetSurfaces().ToArray());
            Res.AddRange(GetHoles().ToArray());
            Res.AddRange(GetForceFields().ToArray());
            Res.AddRange(GetVectorConstForceFields().ToArray());
            Res.AddRange(GetTeleports().ToArray());
            Res.AddRange(GetExploders().ToArray());
            return Res;
        }

        public void BeforStartSerilization()
        {
            // Reset runs before any GetID call, so each pass starts from the generator's reset
            // state instead of continuing from an earlier call.
            GenerationID.Reset();
            List<ISetID> AllSetable = GetAllSetable();
            foreach (ISetID item in AllSetable)
            {
                item.ID = GenerationID.GetID();
            }
        }
    }
}
