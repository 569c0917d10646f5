/*
 * Base for preloader tasks. Start runs TaskCoroutine on the injected runner; subclasses yield
 * their own work, then yield base.TaskCoroutine(), which marks the task done and raises
 * OnComplete.
 */
using System;
using System.Collections;
using Assets.Scripts.Common.Helpers;
using JetBrains.Annotations;
using strange.extensions.injector.impl;

namespace Assets.Scripts.Billiards.Modules.Preloader.Tasks
{
    public abstract class AbstractPreloaderTask
    {
        public event EventHandler OnComplete;

        [Inject]
        [UsedImplicitly]
        public ICoroutineRunner CoroutineRunner { get; set; }

        public int LoadingSequenceId { get; internal set; }

        protected bool internalIsDone { get; set; }

        public void Start()
        {
            CoroutineRunner.StartCoroutine(TaskCoroutine());
        }

        protected virtual IEnumerator TaskCoroutine()
        {
            // This method has no yield, so the body runs as soon as it is called: completion fires
            // at the call, and the returned null makes a subclass wait one frame. A task that does
            // not override it completes during Start.
            OnTaskDone();
            return null;
        }

        protected void OnTaskDone()
        {
            // Set before handlers run, so handlers that read IsDone already see true.
            internalIsDone = true;

            if (OnComplete != null)
            {
                // Raised with null EventArgs.
                OnComplete(this, null);
            }
        }

        public abstract float Progress { get; }

        public virtual bool IsDone
        {
            get { return internalIsDone; }
        }
    }
}
