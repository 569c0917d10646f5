namespace Assets.Scripts.Billiards.Modules.SpecialOffer.Data
{
    public enum ShowSpecialOfferConditions
    {
        /// <summary>
        /// Starts at 1, so the default value 0 names no member.
        /// </summary>
        NO_WINDOWS = 1
    }
}
