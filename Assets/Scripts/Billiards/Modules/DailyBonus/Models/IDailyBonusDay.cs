using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.DailyBonus.Models
{
    public interface IDailyBonusDay
    {
         DailyBonusDayType Type { get; set; }
         /// <summary>
         /// The indexer throws on an absent reward type; use TryGetValue when unsure.
         /// </summary>
         Dictionary<DailyBonusRewardTypes, List<IDailyBonusReward>> Rewards { get; set; }
    }
}
