/*
 * Runs this group's actions each time any window closes, whichever window it is.
 */
using UnityEngine;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.ActionPool.Helpers
{
    public class RunOnWindowClosedController : ActionRunnersGroupController
    {
        [Inject]
        public CloseWindowSignal CloseWindowSignal { get; set; }

        protected override void Start()
        {
            base.Start();
            CloseWindowSignal.AddListener(OnWindowClosed);
        }


        void OnWindowClosed(WindowContentVO window)
        {
            Run();
        }

        /// <summary>
        /// The listener is removed before base cleanup so that no close signal reaches a
        /// half-destroyed group.
        /// </summary>
        protected override void OnDestroy()
        {
            CloseWindowSignal.RemoveListener(OnWindowClosed);
            base.OnDestroy();
        }
    }
}
