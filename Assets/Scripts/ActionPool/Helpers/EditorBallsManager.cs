/*
 * Gathers the balls assigned in the inspector into one list and tags each one's BallType according
 * to the slot it came from.
 */
using System.Collections.Generic;
using UnityEngine;
using ActionPool.Editor;
using PoolPhysics.Balls;

namespace Assets.Scripts.ActionPool.Helpers
{
    public class EditorBallsManager : MonoBehaviour
    {
        [SerializeField] private EditorBall White;

        [SerializeField] private EditorBall Black;

        [SerializeField] private List<EditorBall> ListA;

        [SerializeField] private List<EditorBall> ListB;

        public List<EditorBall> GetBalls()
        {
            // The order is fixed: white, black, then the ListA balls tagged SOLID, then the ListB
            // balls tagged STRIPED. An unassigned White or Black is left out.
            var balls = new List<EditorBall>();

            if (White)
            {
                balls.Add(White);
                White.BallType = BallType.WHITE;
            }
            if (Black)
            {
                balls.Add(Black);
                Black.BallType = BallType.BLACK;
            }
            if (ListA.Count > 0)
            {
                foreach (var ball in ListA)
                    ball.BallType = BallType.SOLID;
                balls.AddRange(ListA);
            }
            if (ListB.Count > 0)
            {
                foreach (var ball in ListB)
                    ball.BallType = BallType.STRIPED;
                balls.AddRange(ListB);
            }

            return balls;
        }
    }
}
