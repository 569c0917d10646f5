/*
 * Immutable value object pairing a shop ItemType with a count, both readonly and fixed by the
 * constructor with no validation.
 */
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.Modules.Shop;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.Signals
{
    public class ShopItemsCountChangedSignalVO
    {
        public readonly ItemType itemType;
        /// <summary>
        /// A long, so counts beyond the int range are carried without overflow.
        /// </summary>
        public readonly long itemCount;

        public ShopItemsCountChangedSignalVO(
            ItemType itemType, 
            long itemCount)
        {
            this.itemType = itemType;
            this.itemCount = itemCount;
        }
    }
}
