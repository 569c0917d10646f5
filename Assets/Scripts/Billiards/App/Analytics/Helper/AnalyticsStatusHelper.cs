/*
 * Converts item names from game data into the PurchasedItems enum for purchase analytics;
 * "gift_points" maps to Gold, and any other string, including null, throws.
 */
using System;

namespace Assets.Scripts.Billiards.App.Analytics.Helper
{
    public static class AnalyticsStatusHelper
    {
        public static PurchasedItems ToPurchasedItemsEnum(this string itemInGame)
        {
            switch (itemInGame)
            {
                case "coins":
                    return PurchasedItems.Coins;
                case "gift_points":
                    return PurchasedItems.Gold;
                case "tricks":
                    return PurchasedItems.Tricks;
                case "scratch_cards":
                    return PurchasedItems.Scratchcards;
                default:
                    // Matching is exact and case-sensitive, so "Coins" also lands here.
                    throw new Exception(string.Format("Unable to parse. Unexpected item id: {0}", itemInGame));
            }
        }
    }
}
