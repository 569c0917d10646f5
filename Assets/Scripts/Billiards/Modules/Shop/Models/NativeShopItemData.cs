/*
 * Value type describing one purchasable item for NativeShopService: game item id, store sku, base
 * name mapped to an iOS product, bundle identifier and consumable flag.
 */
namespace Assets.Scripts.Billiards.Modules.Shop.Models
{
    public struct NativeShopItemData
    {
        public string itemId;
        public string sku;
        public string itemSkuBase;
        public string bundleIdentifier;
        public bool consumable;

        /// <summary>
        /// Parameter order differs from field order: itemSkuBase and bundleIdentifier come before
        /// sku.
        /// </summary>
        public NativeShopItemData(string itemId, string itemSkuBase, string bundleIdentifier, string sku, bool consumable)
        {
            this.itemId = itemId;
            this.sku = sku;
            this.bundleIdentifier = bundleIdentifier;
            this.itemSkuBase = itemSkuBase;
            this.consumable = consumable;
        }
    }
}
