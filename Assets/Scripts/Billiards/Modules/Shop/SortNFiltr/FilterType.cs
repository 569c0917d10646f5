namespace Assets.Scripts.Billiards.Modules.Shop.SortNFiltr
{
    public enum FilterType
    {
        OWNED,
        NATIONAL,
        EPIC,
        PRO,
        PROMO,
        /// <summary>
        /// NONE is last at 5, not 0, so default(FilterType) is OWNED.
        /// </summary>
        NONE
    }
}
