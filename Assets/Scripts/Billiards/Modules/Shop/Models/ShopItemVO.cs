namespace Assets.Scripts.Billiards.Modules.Shop.Models
{
    /// <summary>
    /// A shop item sold for real money through the native store, with the store's local price.
    /// </summary>
    public class ShopItemVO : ShopItemBaseVO
    {
        public string Item { get; set; }
        public string BundleIdentifier { get; set; }
        public string ShopSku { get; set; }
        public string DisplayPrice { get; set; }
        public double NativeShopPrice { get; set; }
        public string NativeShopCurrency { get; set; }
    }
}
