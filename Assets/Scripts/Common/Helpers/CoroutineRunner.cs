/*
 * Lets code that is not a MonoBehaviour start coroutines. Init adds an empty
 * CoroutineRunnerBehaviour to the injected context view, and StartCoroutine delegates to it. Init
 * must run before StartCoroutine. The class is bound cross-context as the ICoroutineRunner.
 */
using UnityEngine;

namespace Assets.Scripts.Common.Helpers
{
    using strange.extensions.context.api;
    using strange.extensions.context.impl;
    using strange.extensions.injector.api;
    using System.Collections;

    [Implements(typeof(ICoroutineRunner), InjectionBindingScope.CROSS_CONTEXT)]
    public class CoroutineRunner : ICoroutineRunner
    {
        private CoroutineRunnerBehaviour mb;

        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }

        public void Init()
        {
            // Coroutines run on this component, so they stop if the context view is destroyed.
            mb = contextView.AddComponent<CoroutineRunnerBehaviour>();
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return mb.StartCoroutine(routine);
        }
    }

    public class CoroutineRunnerBehaviour : StrangeBehaviour
    {

    }
}
