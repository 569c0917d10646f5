/*
 * Concrete purchase command built on GenericPurchasedCommand. The inherited Execute parses the
 * message, finds the item and purchase place, and calls this class's SendAnalyticsEvent only when
 * the item exists.
 */
using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.App.Analytics.Handler;
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Analytics.Service;
using Assets.Scripts.Billiards.Modules.Shop.Models;

namespace Assets.Scripts.Billiards.App.Commands.Analytics
{
    public class PurchasedItemCommand : GenericPurchasedCommand
    {
        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }
        [Inject]
        public AnalyticsService AnalyticsService { get; set; }

        protected override void SendAnalyticsEvent(ShopItemBaseVO item, string purchasePlace)
        {
        }
    }
}
