/*
 * Result screen window controller that blocks top-bar input for as long as it exists. It
 * dispatches true after the base Start and false after the base OnDestroy. Activation only runs
 * the base, and deactivation does nothing.
 */
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager.Controllers;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.WindowManager.Controllers
{
    public class ResultScreenWindowController : WindowController
    {
        [Inject]
        public BlockTopBarInputSignal BlockTopBarInputSignal { get; set; }

        protected override void Start()
        {
            base.Start();
            // The block is released only in OnDestroy, so deactivating the window leaves the top
            // bar blocked.
            BlockTopBarInputSignal.Dispatch(true);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            BlockTopBarInputSignal.Dispatch(false);
        }

        public override void Activate()
        {
            base.Activate();
        }

        public override void Deactivate()
        {

        }
    }
}
