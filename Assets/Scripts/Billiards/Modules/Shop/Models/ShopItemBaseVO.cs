namespace Assets.Scripts.Billiards.Modules.Shop.Models
{
    /// <summary>
    /// One shop item: its purchase id and its price in an in-game currency.
    /// </summary>
    public class ShopItemBaseVO
    {
        public string Id { get; set; }
        public CurrencyType Currency { get; set; }
        public int Price { get; set; }
    }
}
