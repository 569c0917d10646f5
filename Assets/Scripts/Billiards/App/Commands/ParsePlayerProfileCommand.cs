/*
 * Builds a fresh PlayerProfileModel from a profile JSON and delivers it through
 * LoadedPlayerProfileSignal without touching any shared model. Unlike ParsePlayerInfoCommand, it
 * checks no field for presence: it reads user_id, player_info, a nested social.social object and a
 * nested games.games array. Numeric values are truncated from float to int.
 */
using strange.extensions.command.impl;
using Assets.Scripts.Common.Messages;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.PlayerProfile;
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Models.PlayerModels;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class ParsePlayerProfileCommand : Command
    {
        [Inject]
        public JSON gamestateJSON{ get; set; }
        [Inject]
        public LoadedPlayerProfileSignal LoadedPlayerProfileSignal{ get; set; }

        public override void Execute()
        {
            PlayerProfileModel playerProfileModel = new PlayerProfileModel();

            playerProfileModel.UserID = (int)gamestateJSON["user_id"].n;
            ParsePlayerInfo(playerProfileModel);
            ParsePlayerSocial(playerProfileModel);
            ParsePlayerGamesStatics(playerProfileModel);

            LoadedPlayerProfileSignal.Dispatch(playerProfileModel);
        }

        void ParsePlayerInfo(PlayerProfileModel playerProfileModel)
        {
            JSON playerInfoJSON = gamestateJSON["player_info"];
            // Only total_won_coins and highest_break are taken from player_info.
            playerProfileModel.TotalWonCoins = (int)playerInfoJSON.GetField ("total_won_coins").n;
            playerProfileModel.HighestBreak = (int)playerInfoJSON.GetField ("highest_break").n;
        }

        void ParsePlayerSocial(PlayerProfileModel playerProfileModel)
        {
            // Social data sits one level deeper than the key suggests, as in
            // {"social":{"social":{"nick":...}}}.
            JSON socialJson = gamestateJSON["social"]["social"];
            playerProfileModel.Nick = socialJson.GetField ("nick").str;
            playerProfileModel.AvatarUrl = socialJson.GetField ("img_url").str;
            playerProfileModel.Country = socialJson.GetField ("country").str;
        }

        void ParsePlayerGamesStatics(PlayerProfileModel playerProfileModel)
        {
            List<JSON> games = gamestateJSON["games"]["games"].list;
            // The model starts with empty statistics, so a profile with an empty games array still
            // gets a non-null statistics object.
            playerProfileModel.gamesStatistics = new PlayerProfileGameStatisticsModel();

            // Each game replaces the previous result, so the model ends up holding only the
            // statistics of the last game in the array.
            foreach (JSON game in games)
            {
                playerProfileModel.gamesStatistics = ParseGames(game);
            }
        }

        PlayerProfileGameStatisticsModel ParseGames(JSON game)
        {
            PlayerProfileGameStatisticsModel profileGameStatistics = new PlayerProfileGameStatisticsModel();
            JSON stats = game.GetField("stats");

            profileGameStatistics.GamesWon = (int)stats.GetField("games_won").n;
            profileGameStatistics.GamesPlayed = (int)stats.GetField("games_played").n;
            // The server's tournament counters are stored as cup counters.
            profileGameStatistics.CupsWon = (int)stats.GetField("tournaments_won").n;
            profileGameStatistics.CupsPlayed = (int)stats.GetField("tournaments_played").n;
            profileGameStatistics.DailyWinnings = (int)stats.GetField("daily_won_coins").n;
            // level and user_achievements sit on the game entry itself, not inside stats.
            profileGameStatistics.Level = (int)game.GetField("level").n;
            profileGameStatistics.UserAchievements = ParseAchievements(game.GetField("user_achievements").list);

            return profileGameStatistics;
        }

        /// <summary>
        /// Passes each achievement JSON to the AchievementModel constructor in array order; an
        /// empty array yields an empty list.
        /// </summary>
        List<AchievementModel> ParseAchievements(List<JSON> achievements)
        {
            List<AchievementModel> result = new List<AchievementModel>();
            foreach (JSON achievementJson in achievements)
            {
                AchievementModel model = new AchievementModel(achievementJson);
                result.Add(model);
            }
            return result;
        }

        /// <summary>
        /// Returns the string-valued entries of a JSON list and skips every other kind of entry.
        /// </summary>
        List<string> GetItemsAsStringList(List<JSON> list)
        {
            List<string> result = new List<string> ();
            foreach (JSON item in list) 
            {
                if (item.IsString) 
                {
                    result.Add (item.str);
                }
            }
            return result;
        }
    }
}
