using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.DailyBonus.Models
{
    /// <summary>
    /// The progressive bonus as the server last described it: the week's days, today's index and
    /// whether today's bonus can still be collected.
    /// </summary>
    public class DailyBonusModel
    {
        public bool HasBonusToCollect { get; set; }
        public bool HasDataToShow { get; set; }
        public bool WindowAlreadyShown { get; set; }
        public int ActiveDay { get; set; }
        public int ActiveWeek { get; set; }
        public long BonusIntervalDuration { get; set; }
        public long LastProgressiveBonusAwardedTimestamp { get; set; }
        public long LocalLastProgressiveBonusAwardedTimestamp { get; set; }
        public List<IDailyBonusDay> DailyBonusDays { get; private set; }

        public DailyBonusModel()
        {
            DailyBonusDays = new List<IDailyBonusDay>();
        }

        public void ResetRewards()
        {
            DailyBonusDays.Clear();
        }
    }
}
