/*
 * Builds one player achievement from a JSON object. Id is read unconditionally, level stays 0 when
 * absent, and progress defaults to 1 when absent. Numbers are cast to int, which truncates any
 * fraction.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Models.PlayerModels
{
    public class AchievementModel
    {
        public int Id;
        public int Level;
        public int Progress;

        /// <summary>
        /// Private parameterless constructor, so instances can only be built through the JSON
        /// constructor.
        /// </summary>
        private AchievementModel(){}


        public AchievementModel(JSON achievementParams)
        {
            ParseAchievementId(achievementParams);
            ParseAchievementLevel(achievementParams);
            ParseAchievementProgress(achievementParams);
        }

        private void ParseAchievementId(JSON achievementParams)
        {
            Id = (int)achievementParams.GetField("id").n;
        }

        private void ParseAchievementLevel(JSON achievementParams)
        {
            if (achievementParams.HasField("level"))
            {
                Level = (int)achievementParams.GetField("level").n;
            }
        }

        private void ParseAchievementProgress(JSON achievementParams)
        {
            // Missing progress counts as 1, which AchievementConfigData.IsCompleted treats as
            // completed when that achievement has no thresholds.
            Progress = achievementParams.HasField("progress") ? (int)achievementParams.GetField("progress").n : 1;
        }
    }
}
