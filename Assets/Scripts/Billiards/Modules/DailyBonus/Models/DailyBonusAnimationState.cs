namespace Assets.Scripts.Billiards.Modules.DailyBonus.Models
{
    public enum DailyBonusAnimationState
    {
        /// <summary>
        /// UNDEFINED is value 0, so an unset field reads as UNDEFINED.
        /// </summary>
        UNDEFINED,
        ENTRY,
        PLAYING_ZOOM,
        ZOOMED,
        PLAYING_COLLECT,
        DONE
    }
}
