/*
 * Holds profile statistics and achievement lists, and looks up the progress of one achievement by
 * id.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Models.PlayerModels;

namespace Assets.Scripts.Billiards.App.Models
{
    public class PlayerProfileGameStatisticsModel
    { 
        public int DailyWinnings;
        public int GamesWon;
        public int GamesPlayed;
        public int CupsWon;
        public int CupsPlayed;
        public int Level;
        
        public List<AchievementModel> UserAchievements;
        public List<AchievementModel> PendingAchievements;

        /// <summary>
        /// Finds the first entry in UserAchievements whose Id matches and returns its Progress, or
        /// 0 when none matches; UserAchievements must be assigned before the call.
        /// </summary>
        public int GetAchievementProgress(int achievementId)
        {
            AchievementModel achivementModel = UserAchievements.Find(x => x.Id == achievementId);
            if(achivementModel == null)
            {
                return 0;
            }

            return achivementModel.Progress;
        }
    }
}
