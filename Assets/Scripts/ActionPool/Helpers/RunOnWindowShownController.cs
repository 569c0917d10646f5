/*
 * Runs this group's actions each time any window is shown, whichever window it is.
 */
using UnityEngine;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.ActionPool.Helpers
{
    public class RunOnWindowShownController : ActionRunnersGroupController
    {
        [Inject]
        public ShowWindowSignal ShowWindowSignal { get; set; }

        protected override void Start()
        {
            base.Start();
            ShowWindowSignal.AddListener(OnWindowShowed);
        }


        void OnWindowShowed(WindowContentVO window)
        {
            Run();
        }

        /// <summary>
        /// The listener is removed before base cleanup so that no show signal reaches a
        /// half-destroyed group.
        /// </summary>
        protected override void OnDestroy()
        {
            ShowWindowSignal.RemoveListener(OnWindowShowed);
            base.OnDestroy();
        }
    }
}
