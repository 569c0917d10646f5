/*
 * Config for one achievement. It builds localization keys from its Id and a level, and checks
 * progress against per-level thresholds.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Models
{
	public class AchievementConfigData
	{
		public int Id;
		public string RawName;
		public List<int> levels;
		public bool showInProfile;

	    public string GetTitleIds(int level)
	    {
	        return "IDS_ACHIEVEMENT_" + Id + "_" + (level) + "_TITLE";
	    }

	    public string GetDescriptionIds(int level)
	    {
	        return "IDS_ACHIEVEMENT_" + Id + "_" + (level) + "_DESC";
	    }

        /// <summary>
        /// With no thresholds, any positive progress completes it. Otherwise progress must reach
        /// levels[level]: with levels {5,10}, level 1 and progress 10, the result is true. A level
        /// outside the list throws.
        /// </summary>
        public bool IsCompleted(int progress, int level)
		{
			bool result = false;
			if (levels.Count == 0)
			{
				if (progress > 0) result = true;
			}
			else
			{
				if (progress >= levels [level]) result = true;
			}
			return result;
		}
	}
}
