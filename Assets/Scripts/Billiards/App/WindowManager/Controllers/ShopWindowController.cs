/*
 * Shop window controller that runs the base activation and then dispatches ShopActivatedSignal. It
 * reports the shop as its analytics purchase place, and its deactivation does nothing.
 */
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Signals;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.WindowManager.Controllers
{
    public class ShopWindowController : WindowController
    {
        [Inject]
        public ShopActivatedSignal ShopActivatedSignal { get; set; }


        public override void Activate()
        {
            base.Activate();
            ShopActivatedSignal.Dispatch();
        }

        public override void Deactivate()
        {

        }

        public override PurchasePlaces GetAnalyticsPurchasePlace()
        {
            return PurchasePlaces.Shop;
        }
    }
}
