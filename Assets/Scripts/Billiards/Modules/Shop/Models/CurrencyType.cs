namespace Assets.Scripts.Billiards.Modules.Shop.Models
{
    /// <summary>
    /// The in-game currency a shop item is priced in.
    /// </summary>
    public enum CurrencyType
    {
        GAMECHIPS,
        GOLD
    }
}
