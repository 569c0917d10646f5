namespace Assets.Scripts.Billiards.Modules.DailyBonus.Models
{
    public interface IDailyBonusReward
    {
        /// <summary>
        /// Quantity is a signed int; nothing here forbids zero or negatives.
        /// </summary>
        int Quantity { get; set; }
        DailyBonusRewardItemType Item { get; set; }
    }
}
