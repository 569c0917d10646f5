/*
 * Moves an object along a Catmull-Rom path in 3D. The path starts at the object's current position
 * and then passes through the inspector-assigned waypoints. The first waypoint is jittered at
 * random each time a path is built.
 */
using UnityEngine;
using DG.Tweening;

namespace Assets.Scripts.Billiards.Modules.Lobby.Matching
{
    public class PathAnimation : MonoBehaviour
    {
        #region Inspector fields

        [SerializeField] private Transform[] Points;

        #endregion


        public Tween StartAnimation(GameObject obj, float duration)
        {
            return obj.transform.DOPath(GetPoints(obj), duration, PathType.CatmullRom, PathMode.Full3D);
        }

        private Vector3[] GetPoints(GameObject obj)
        {
            // One extra slot is reserved because index 0 holds the object's own start position,
            // and waypoint i is stored at i+1.
            Vector3[] pointsPosition = new Vector3[Points.Length + 1];
            pointsPosition[0] = obj.transform.position;
           
            for (int i = 0; i < Points.Length; i++)
            {
                if(i == 0)
                {
                    float f_range = 3f;
                    // The first waypoint's Transform is itself moved by up to 3 units in x and y.
                    // Each call shifts it again from wherever the previous call left it.
                    Points[i].position += new Vector3(Random.Range(-f_range, f_range), Random.Range(-f_range, f_range), 0f);
                }

                pointsPosition[i+1] = Points[i].position;
            }

            return pointsPosition;
        }

    }
}
