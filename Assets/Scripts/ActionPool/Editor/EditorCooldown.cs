/*
 * Holds two unsigned tick values set in the inspector, a cooldown and a start value, each 5 by
 * default. EditorTeleport requires this component.
 */
using UnityEngine;

namespace ActionPool.Editor
{
    public class EditorCooldown : MonoBehaviour
    {
        [SerializeField]
        private uint TickCooldown = 5;

        [SerializeField]
        private uint StartAt = 5;

        public uint GetTickCooldown()
        {
            return TickCooldown;
        }

        public uint GetStartAt()
        {
            return StartAt;
        }
    }
}
