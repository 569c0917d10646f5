/*
 * Holds an unsigned starting health value set in the inspector; it is zero unless set.
 */
using UnityEngine;

namespace ActionPool.Editor
{
    public class EditorHealth : MonoBehaviour
    {
        [SerializeField]
        private uint StartingValue;

        public uint GetStartingValue()
        {
            return StartingValue;
        }
    }
}
