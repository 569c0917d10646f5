/*
 * Reports whether a point lies inside any of the 2D colliders found on this object and its
 * children at start.
 */
using System.Collections.Generic;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Balls
{
    public class DragArea : StrangeBehaviour, IDragArea
    {
        private List<Collider2D> colliders;

        protected override void Start()
        {
            base.Start();
            colliders = new List<Collider2D>();
            // GetComponentsInChildren also returns colliders on this object itself.
            colliders.AddRange(GetComponentsInChildren<Collider2D>());
        }

        /// <summary>
        /// Only x and y are tested, so z is ignored; with no colliders the answer is false.
        /// </summary>
        public bool IsWithinDropableArea(Vector3 position)
        {
			foreach (Collider2D collider in colliders)
            {
                if (collider.OverlapPoint(new Vector2(position.x, position.y)))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
