using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Balls
{
    public interface IDragArea
    {
        /// <summary>
        /// Takes a full Vector3; implementers decide whether z matters.
        /// </summary>
        bool IsWithinDropableArea( Vector3 position );
    }
}
