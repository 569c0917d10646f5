/*
 * Runs when PerformInGamePurchaseSignal fires: it passes the item's id and the purchase place to
 * the virtual payment service, which makes the purchase on the server. Nothing is returned or
 * awaited here.
 */
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Services.VirtualPayment;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Commands
{
    /// <summary>
    /// Buys the confirmed shop item with in-game currency through the server.
    /// </summary>
    public class PerformInGamePurchaseCommand : Command
    {
        /// <summary>
        /// The injector fills these properties from the signal's arguments, by type, when the
        /// command runs.
        /// </summary>
        [Inject]
        public ShopItemBaseVO Item {get; set;}

        [Inject]
        public PurchasePlaces PurchasePlace {get; set;}

        [Inject]
        public IVirtualPaymentService VirtualPaymentService {get; set;}

        public override void Execute()
        {
            VirtualPaymentService.BuyItem(Item.Id, PurchasePlace);
        }
    }
}
