using UnityEngine;
using System.Collections;

namespace Assets.Scripts.Common.Helpers
{
    public interface ICoroutineRunner
    {
        /// <summary>
        /// Same signature as MonoBehaviour.StartCoroutine, so a MonoBehaviour can satisfy it.
        /// </summary>
        Coroutine StartCoroutine(IEnumerator method);

        void Init();
    }
}
