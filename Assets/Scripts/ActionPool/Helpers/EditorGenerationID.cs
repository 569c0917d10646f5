/*
 * Hands out increasing ids; after Reset the first id returned is 1.
 */
using UnityEngine;

namespace Assets.Scripts.ActionPool.Helpers
{
    public class EditorGenerationID : MonoBehaviour
    {
        private uint id = 0;

        public void Reset()
        {
            id = 1;
        }

        public uint GetID()
        {
            var result = id;
            id+=1;
            return  result;
        }
    }
}
