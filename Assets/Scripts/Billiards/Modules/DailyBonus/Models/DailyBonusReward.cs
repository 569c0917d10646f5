/*
 * Holds one daily bonus reward: which item, and how many.
 */
namespace Assets.Scripts.Billiards.Modules.DailyBonus.Models
{
    public class DailyBonusReward : IDailyBonusReward
    {
        public int Quantity { get; set; }
        public DailyBonusRewardItemType Item { get; set; }
    }
}
