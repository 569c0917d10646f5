namespace Assets.Scripts.Billiards.Modules.Rankings.Models
{
    public enum RankingTypes
    {
        DAILY,
        WEEKLY,
        MONTHLY,
        YEARLY,
        FRIENDS,
        /// <summary>
        /// UNDEFINED is -1 so it never collides with DAILY, which is 0 and the default.
        /// </summary>
        UNDEFINED = -1
    }
}
