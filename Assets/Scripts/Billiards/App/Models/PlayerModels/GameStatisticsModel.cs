/*
 * Plain player statistics fields. The two lists stay null until Clear first runs, because the
 * constructor does not create them.
 */
using Game.Common.Shared;
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.App.Models.PlayerModels
{
    public class GameStatisticsModel
    {
        public int GamesWon;
        public int GamesPlayed;
        public int Xp;
        public int Level;
        public bool Locked;
        public List<int> TablesAvailable;
        public List<AchievementModel> UserAchievements;
        public int TournamentsWon;
        public int TournamentsPlayed;
        public int DailyWonCoins;
        public int OpponentGamesWon;
        public int OpponentGamesPlayed;

        public GameStatisticsModel()
        {
        }

        /// <summary>
        /// Zeroes the counters and assigns fresh empty lists, but leaves OpponentGamesWon and
        /// OpponentGamesPlayed unchanged.
        /// </summary>
        public void Clear()
        {
            GamesWon = 0;
            GamesPlayed = 0;
            Xp = 0;
            Level = 0;
            Locked = false;
            TablesAvailable = new List<int>();
            UserAchievements = new List<AchievementModel>();
            TournamentsWon = 0;
            TournamentsPlayed = 0;
            DailyWonCoins = 0;
        }
    }
}
