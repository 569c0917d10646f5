namespace Assets.Scripts.Billiards.Modules.Shop.SortNFiltr
{
    public enum SortingType
    {
        /// <summary>
        /// Up and down pairs sit adjacent; PRICE_UP is 0 and the default.
        /// </summary>
        PRICE_UP,
        PRICE_DOWN,
        NAME_UP,
        NAME_DOWN
    }
}
