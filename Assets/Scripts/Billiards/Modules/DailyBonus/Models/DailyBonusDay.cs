/*
 * Holds one day of the daily bonus: its day type and its rewards grouped by reward type. The
 * constructor leaves the reward map empty, never null.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.DailyBonus.Models
{
    public class DailyBonusDay : IDailyBonusDay
    {
        public DailyBonusDayType Type { get; set; }
        public Dictionary<DailyBonusRewardTypes, List<IDailyBonusReward>> Rewards { get; set; }

        public DailyBonusDay()
        {
            Rewards = new Dictionary<DailyBonusRewardTypes, List<IDailyBonusReward>>();
        }
    }
}
