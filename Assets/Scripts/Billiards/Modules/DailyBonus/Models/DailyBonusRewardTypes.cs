namespace Assets.Scripts.Billiards.Modules.DailyBonus.Models
{
    public enum DailyBonusRewardTypes
    {
        /// <summary>
        /// GUARANTEED is 0; these values key the reward lists in IDailyBonusDay.Rewards.
        /// </summary>
        GUARANTEED,
        RANDOM
    }
}
