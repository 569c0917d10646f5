namespace Assets.Scripts.Billiards.Modules.Shop
{
    public enum ShopType
    {
        /// <summary>
        /// LOBBY is 0 and the default; new members go last to keep existing values.
        /// </summary>
        LOBBY,
        CUE,
        GAMECHIPS,
        GOLD,
        POWER_UP,
        SCRATCHES,
        WORKSHOP,
        POWER_UP_HELP
    }
}
