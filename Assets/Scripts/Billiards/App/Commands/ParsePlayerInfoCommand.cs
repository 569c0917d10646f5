/*
 * Copies a player gamestate JSON into the shared player, daily bonus and used-collectibles models,
 * then dispatches PlayerInfoUpdatedSignal. Execute runs the parsers in a fixed order: inventory,
 * social, gameplay counters, game statistics and the daily bonus timestamp. player_info with its
 * currency and active_table_items sections is read unconditionally. social, games,
 * player_table_items and the bonus timestamp are optional and leave the stored values unchanged
 * when absent. Numbers arrive as floats and are truncated to long or int.
 */
using System.Collections.Generic;
using Assets.Scripts.ActionPool.Collectible;
using Assets.Scripts.ActionPool.Collectible.Models;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class ParsePlayerInfoCommand : Command
    {
        [Inject]
        public JSON gamestateJSON{ get; set; }
        [Inject]
        public PlayerGamestateModel PlayerGamestateModel{ get; set; }
        [Inject]
        public PlayerInfoUpdatedSignal PlayerInfoUpdated{ get; set; }
        [Inject]
        public ServerTimeModel ServerTimeModel{ get; set; }

		[Inject]
		public DailyBonusModel DailyBonusModel { get; set; }

		[Inject]
		public PlayerGamestateModel GamestateModel { get; set; }

		[Inject]
		public ConfigModel ConfigModel { get; set; }

		/// <summary>
		/// Receives the id of each active collectible in ParseActiveTableItems.
		/// </summary>
		[Inject]
		public UsedCollectibles UsedCollectibles { get; set; }

        public override void Execute()
        {
            ParsePlayerInventory();
            ParsePlayerSocial();
            ParsePlayerGameplay();
            ParsePlayerGamesStatics();
            ParseDailyBonus();
            
            // Dispatched before server_timestamp is applied, so listeners that read
            // ServerTimeModel during dispatch still see the previous server time.
            PlayerInfoUpdated.Dispatch();

            if (gamestateJSON.HasField("server_timestamp"))
            {
                ServerTimeModel.Timestamp = (long)gamestateJSON.GetField("server_timestamp").n;
            }
        }

        void ParsePlayerSocial()
        {
            // A missing social block, or a missing country or nick field inside it, keeps the
            // previously stored value.
            if (gamestateJSON.HasField("social"))
            {
                JSON socialJson = gamestateJSON["social"];
                if (socialJson.HasField("country"))
                {
                    PlayerGamestateModel.PlayerSocialModel.Country = socialJson.GetField("country").str;
                }
                if (socialJson.HasField("nick"))
                {
                    PlayerGamestateModel.PlayerSocialModel.Nickname = socialJson.GetField("nick").str;
                }
            }
        }

        void ParsePlayerGameplay()
        {
            JSON playerInfoJSON = gamestateJSON["player_info"];

            // Each counter overwrites the model value; for example, balls_potted 1520.0 becomes
            // 1520.
            PlayerGamestateModel.PlayerGameplayModel.BallsPotted = (long)playerInfoJSON.GetField("balls_potted").n;
            PlayerGamestateModel.PlayerGameplayModel.HighestBreak = (long)playerInfoJSON.GetField("highest_break").n;
            PlayerGamestateModel.PlayerGameplayModel.TotalPlayTime = (long)playerInfoJSON.GetField("total_play_time").n;
            PlayerGamestateModel.PlayerGameplayModel.TotalCoinsWon = (long)playerInfoJSON.GetField("total_won_coins").n;
            PlayerGamestateModel.PlayerGameplayModel.GamesPlayed = (long)playerInfoJSON.GetField("games_played").n;
        }

        void ParsePlayerInventory()
        {
            JSON playerInfoJSON = gamestateJSON["player_info"];

            // currency is a nested object inside player_info, not a top-level field of the
            // gamestate.
            ParseInGameCurrency(playerInfoJSON["currency"]);
			// The scratch card count is required, unlike the optional player_table_items below.
			PlayerGamestateModel.PlayerInventoryModel.ScratchCards.Value = (long)playerInfoJSON.GetField ("scratch_cards_amount").n;

			ParseActiveTableItems (playerInfoJSON);

			if (playerInfoJSON.HasField ("player_table_items")) 
			{
				List<string> items = GetItemsAsStringList (playerInfoJSON.GetField ("player_table_items").list);
				// The owned item list is replaced as a whole; without the field the previous list
				// stays.
				PlayerGamestateModel.PlayerInventoryModel.TableItems.Value = GetCollectibleItemsModelFrom(items);
			}
        }

        void ParseInGameCurrency(JSON currencyJson)
        {
            // JSON keys differ from the model names: coins fills Gamechips, gift_points fills
            // Gold, and the camelCase rewardPoints fills RewardPoints.
            PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Gamechips.Value = (long)currencyJson.GetField ("coins").n;
            PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Gold.Value = (long)currencyJson.GetField ("gift_points").n;
            PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Hearts.Value = (long)currencyJson.GetField ("hearts").n;
            PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.RewardPoints.Value = (long)currencyJson.GetField ("rewardPoints").n;
        }
	
		/// <summary>
		/// Maps owned item ids to their configuration models through ConfigModel, keeping the input
		/// order. Ids for which the config returns null are dropped, so the result can be shorter
		/// than the input.
		/// </summary>
		List<CollectibleItemConfigModel> GetCollectibleItemsModelFrom(List<string> list)
		{
			var result = new List<CollectibleItemConfigModel>();

			foreach (string id in list) 
			{
				var collectible = ConfigModel.GetCollectibleModel (id);
				if (collectible != null) 
				{
					result.Add (collectible);
				}
            }

            return result;
        }

		void ParseActiveTableItems(JSON playerInfoJSON) 
		{
			JSON jsonActiveTableItems = playerInfoJSON ["active_table_items"];
			// The four active ids are stored as the .str of each key inside active_table_items.
			GamestateModel.ActiveCollectible.AvatarFrame.Value = jsonActiveTableItems ["active_avatar_border"].str;
			GamestateModel.ActiveCollectible.AvatarView.Value = jsonActiveTableItems ["active_avatar_view"].str;
			GamestateModel.ActiveCollectible.BallView.Value = jsonActiveTableItems ["active_balls"].str;
			GamestateModel.ActiveCollectible.ActiveCue.Value = jsonActiveTableItems ["active_cue"].str;

			// The values are read back from the model just written, so UsedCollectibles receives
			// exactly the ids that are now active. This happens on every parse.
			UsedCollectibles.Add (GamestateModel.ActiveCollectible.AvatarView.Value);
			UsedCollectibles.Add (GamestateModel.ActiveCollectible.AvatarFrame.Value);
			UsedCollectibles.Add (GamestateModel.ActiveCollectible.BallView.Value);
			UsedCollectibles.Add (GamestateModel.ActiveCollectible.ActiveCue.Value);
		}

		List<string> GetItemsAsStringList(List<JSON> list)
		{
			List<string> result = new List<string> ();
			// Only string entries are kept; for example, ["cue_1", 5] yields ["cue_1"].
			foreach (JSON item in list) 
			{
				if (item.IsString) 
				{
					result.Add (item.str);
				}
			}
			return result;
		}

        void ParsePlayerGamesStatics()
        {
            if (gamestateJSON.HasField("games"))
            {
                // Statistics are cleared only when a games field exists and are then refilled from
                // the first entry, so an empty games list leaves them cleared.
                PlayerGamestateModel.GameStatisticsModel.Clear();
                List<JSON> games = null;

                // Two shapes are accepted: an object wrapping the array, as in
                // {"games":{"games":[...]}}, or the array itself, as in {"games":[...]}.
                if (gamestateJSON["games"].IsObject && gamestateJSON["games"].HasField ("games"))
                {
                    games = gamestateJSON["games"]["games"].list;
                }
                else
                {
                    games = gamestateJSON["games"].list;
                }
                if (games.Count > 0)
                {
                    // Only the first game entry is parsed; any later entries are ignored.
                    ParseGames(games[0]);
                }
            }
        }

        /// <summary>
        /// Writes games_won and games_played into the shared GameStatisticsModel in place and
        /// returns that same instance.
        /// </summary>
        GameStatisticsModel ParseGames(JSON game)
        {
            var result = PlayerGamestateModel.GameStatisticsModel;

            var stats = game.GetField("stats");
            result.GamesWon   = (int)stats.GetField("games_won").n;
            result.GamesPlayed = (int)stats.GetField("games_played").n;

            return result;
        }

		void ParseDailyBonus()
		{
			JSON playerInfoJSON = gamestateJSON["player_info"];


			// Both the local and the server copies receive the same value, so the local copy is
			// reset to match the server on every parse that includes this field.
			if (playerInfoJSON.HasField ("last_progressive_bonus_awarded_timestamp")) 
			{
				DailyBonusModel.LocalLastProgressiveBonusAwardedTimestamp = (long)playerInfoJSON ["last_progressive_bonus_awarded_timestamp"].n;
				DailyBonusModel.LastProgressiveBonusAwardedTimestamp = (long)playerInfoJSON ["last_progressive_bonus_awarded_timestamp"].n;
			}
		}
    }
}
