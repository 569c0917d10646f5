namespace Assets.Scripts.Billiards.Modules.DailyBonus.Models
{
    public enum DailyBonusDayType
    {
        /// <summary>
        /// NORMAL is value 0 and the default for an unset field.
        /// </summary>
        NORMAL,
        SPECIAL,
        MEGA
    }
}
