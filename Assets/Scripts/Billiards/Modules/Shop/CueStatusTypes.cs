namespace Assets.Scripts.Billiards.Modules.Shop
{
    public enum CueStatusTypes
    {
        /// <summary>
        /// NOT_FOR_SALE is 0, so it is the default value.
        /// </summary>
        NOT_FOR_SALE,
        PROMOTED
    }
}
