namespace Assets.Scripts.Billiards.Modules.DailyBonus.Models
{
    public enum DailyBonusRewardItemType
    {
        /// <summary>
        /// SCRATCHES is 0, so default(DailyBonusRewardItemType) means scratches, not coins.
        /// </summary>
        SCRATCHES,
        COINS
    }
}
