/*
 * Queues achievements and hands them out either as a detached copy that empties the queue, or as
 * the live list itself.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.App.Models.PlayerModels
{
    public class PendingAchievementsModel
    {
        public List<AchievementModel> pendingAchievements;

        public PendingAchievementsModel()
        {
            pendingAchievements = new List<AchievementModel>();
            AchievementsChecked = false;
        }

        public bool AchievementsChecked { get; set; }

        public void Add(AchievementModel achievement)
        {
            pendingAchievements.Add(achievement);
        }

        /// <summary>
        /// Removes every pending achievement at once, not a single one.
        /// </summary>
        public void Remove()
        {
            pendingAchievements.Clear();
        }

        /// <summary>
        /// With withRemoval true, the list is copied and then cleared, so later Add calls do not
        /// touch the returned list. With false, the backing list itself is returned, so the
        /// caller's edits change the queue.
        /// </summary>
        public List<AchievementModel> GetPendingAchievements(bool withRemoval = false)
        {
            List<AchievementModel> achievements;
            if (withRemoval)
            {
                achievements = new List<AchievementModel>(pendingAchievements);
                pendingAchievements.Clear();
            }
            else
            {
                achievements = pendingAchievements;
            }

             
            return achievements;
        }

        public bool HasPendingAchievements()
        {
            return false;
        }
    }
}
