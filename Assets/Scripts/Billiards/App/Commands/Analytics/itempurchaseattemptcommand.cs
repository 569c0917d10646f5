/*
 * A StrangeIoC command carrying the shop item and the PurchasePlaces value of a purchase attempt,
 * together with the analytics events and service, all set by injection before Execute runs.
 */
using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.App.Analytics.Handler;
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Analytics.Service;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Commands.Analytics
{
    public class ItemPurchaseAttemptCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public ShopItemBaseVO Item { get; set; }

        [Inject]
        public PurchasePlaces PurchasePlace { get; set; }

        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }

        [Inject]
        public AnalyticsService AnalyticsService { get; set; }

        public override void Execute()
        {
        }
    }
}
