/*
 * Turns each entry of the achievements_data array in the injected JSON into an
 * AchievementConfigData holding its raw name, level values and profile visibility.
 */
using strange.extensions.command.impl;
using System.Collections.Generic;

using Assets.Scripts.Billiards.App.Models;

namespace Assets.Scripts.Billiards.Modules.Lobby.Commands
{
	public class ParseAchievementsCommand : Command
	{
		[Inject]
		public JSON JsonData { get; set; }

		public override void Execute ()
		{
			var json = JsonData.GetField("achievements_data").list;
			List<AchievementConfigData> achievementsData = new List<AchievementConfigData>();

			for(int i = 0; i < json.Count; i++)
			{
				// The id is the entry's position in the array, so the third entry gets Id 2 and
				// reordering the JSON renumbers achievements.
				var achievementConfigData = ParseAchievement(i, json[i]);
				achievementsData.Add(achievementConfigData);
			}
		}

		private AchievementConfigData ParseAchievement(int achievementId, JSON achievementJson)
		{
			// showInProfile is true only when show_in_profile is exactly 1; 0 or 2 give false.
			return new AchievementConfigData()
			{
				Id = achievementId,
				RawName = achievementJson.GetField("raw_name").str,
				levels = GetLevels(achievementJson.GetField("levels").list),
				showInProfile = achievementJson.GetField("show_in_profile").n == 1d
			};
		}

		private List<int> GetLevels(List<JSON> levelsJson)
		{
			var levels = new List<int>();
			foreach(var levelJson in levelsJson)
			{
				// Level values are truncated to int, e.g. 2.9 becomes 2.
				levels.Add((int)levelJson.n);
			}

			return levels;
		}
	}
}
