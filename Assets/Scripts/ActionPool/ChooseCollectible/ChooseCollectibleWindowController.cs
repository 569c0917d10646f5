/*
 * Window controller that, each time the window is returned to its pool, dispatches
 * StopNotEnoughCurrencyAnimationSignal so that any not-enough-currency animation listening to it
 * is stopped.
 */
using Assets.Scripts.Billiards.App.WindowManager.Controllers;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.ActionPool.ChooseCollectible
{
    public class ChooseCollectibleWindowController : WindowController, IPoolableBehaviour
    {
        [Inject]
        public StopNotEnoughCurrencyAnimationSignal StopNotEnoughCurrencyAnimationSignal { get; set; }
        
        public void StartAfterPool()
        {
        }

        public void OnReturnToPool()
        {
            StopNotEnoughCurrencyAnimationSignal.Dispatch();
        }
    }
}
