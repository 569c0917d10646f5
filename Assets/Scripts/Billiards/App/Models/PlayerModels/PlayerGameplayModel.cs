/*
 * Player gameplay counters and bonus timestamps. The injected ServerTimeModel and BonusConfigModel
 * feed the coin bonus countdown, so both must be injected before CoinBonusTimeRemaining is read.
 */
using Common.Shared;

namespace Assets.Scripts.Billiards.App.Models.PlayerModels
{
    public class PlayerGameplayModel
    {
        public PlayerGameplayModel()
        {
        }

        [Inject]
        public ServerTimeModel ServerTimeModel { get; set; }

        [Inject]
        public BonusConfigModel BonusConfigModel { get; set; }

        public long BallsPotted { get; set; }

        public long HighestBreak { get; set; }

        public long TotalPlayTime { get; set; }

        public long TotalCoinsWon { get; set; }

        public long LastCoinsBonusTimestamp { get; set; }

        public long LastScratchBonusTimestamp { get; set; }

        public long GamesPlayed { get; set; }

        public int UseCount { get; set; }

        /// <summary>
        /// Server timestamp minus the last coin bonus timestamp; the result is only meaningful if
        /// both use the same units.
        /// </summary>
        private long TimeSinceLastCoinBonus
        {
            get
            {
                return ServerTimeModel.Timestamp - LastCoinsBonusTimestamp;
            }
        }

        /// <summary>
        /// Delay minus elapsed time: delay 3600 with 1000 elapsed gives 2600. The value is not
        /// clamped, so it goes negative once the delay has passed.
        /// </summary>
        public long CoinBonusTimeRemaining
        {
            get
            {
                return BonusConfigModel.CoinsBonusDelay - TimeSinceLastCoinBonus;
            }
        }
    }
}
