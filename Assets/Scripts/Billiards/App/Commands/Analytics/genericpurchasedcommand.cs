/*
 * Shared Execute for purchase analytics commands. It parses the purchase message JSON and maps its
 * item_id through SkuIosMapping.GetReverseMapping to a shop purchase ID. It then finds the shop
 * item, works out where the purchase happened and hands both to the subclass's SendAnalyticsEvent.
 * A subclass supplies only that method.
 */
using System;
using Assets.Scripts.Billiards.App.LobbyOffers.Models;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Payments;
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using Assets.Scripts.Billiards.Modules.Shop;
using Assets.Scripts.Billiards.Modules.Shop.BlueprintSet.Models;
using Assets.Scripts.Billiards.Modules.Shop.CueSet.Models;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.Modules.Tourneys.QuitTournament;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.App.Commands.Analytics
{
    public abstract class GenericPurchasedCommand : strange.extensions.command.impl.Command
    {
        protected abstract void SendAnalyticsEvent(ShopItemBaseVO item, string purchasePlace);

        [Inject]
        public string MessageParams { get; set; }

        [Inject]
        public ShopModel ShopModel { get; set; }

        [Inject]
        public ConvertGuestWindowModel ConvertGuestWindowModel { get; set; }

        public override void Execute()
        {
            // Set first, so it stays true even when the item lookup below fails and Execute
            // throws.
            ConvertGuestWindowModel.IsAfterBuy = true;

            JSON msgParams = new JSON(MessageParams);
            string purchaseId = SkuIosMapping.GetReverseMapping(msgParams["item_id"].str);

            string purchasePlace = "unknown";

            ShopItemBaseVO item = ShopModel.GetShopItemByPurchaseId(purchaseId);

            // purchasePlace stays "unknown" unless client_data.purchase_place exists and is
            // non-empty; for example, {"client_data":{"purchase_place":""}} still yields
            // "unknown".
            if (msgParams.HasField("client_data") && msgParams["client_data"].HasField("purchase_place") && !String.IsNullOrEmpty(msgParams["client_data"]["purchase_place"].str))
            {
                purchasePlace = msgParams["client_data"]["purchase_place"].str;
            }

            if (item != null)
            {
                SendAnalyticsEvent(item, purchasePlace);
            }
            else
            {
                // An unmatched purchase ID is reported by throwing, with the ID in the message.
                throw new NullReferenceException(string.Format("GenericPurchasedCommand, itemModel == null, itemId: {0}", purchaseId));
            }
        }
    }
}
