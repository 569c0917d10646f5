namespace Assets.Scripts.Billiards.Modules.Shop
{
    public enum ItemType
    {
        /// <summary>
        /// CUE is 0 and the default; values run 0 to 4.
        /// </summary>
        CUE,
        POWER_UP,
        GOLD,
        GAMECHIPS,
        SCRATCH_CARDS
    }
}
