/*
 * Extension method that turns a purchased-item id string into a PurchasedItems value; matching is
 * exact and case-sensitive, and "gift_points" maps to Gold.
 */
using System;

namespace Assets.Scripts.ActionPool.Analytics.Helper
{
    public static class AnalyticsStatusHelper
    {
        public static PurchasedItems ToPurchasedItemsEnum(this string itemInGame)
        {
            switch (itemInGame)
            {
                case "coins": return PurchasedItems.Coins;
                case "gift_points": return PurchasedItems.Gold;
                case "tricks": return PurchasedItems.Tricks;
                case "scratch_cards": return PurchasedItems.Scratchcards;
            }

            // Any other id, including null, falls through the switch and throws.
            throw new Exception(string.Format("Unable to parse. Unexpected item id: {0}", itemInGame));
        }
    }
}
