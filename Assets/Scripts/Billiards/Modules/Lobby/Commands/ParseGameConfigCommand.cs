/*
 * Loads the game config JSON into the injected models: power-ups, pool8 table configs, scratch
 * card rewards and gacha boxes, in the order Execute calls them. Each section writes to its own
 * model. If an earlier section throws, the later ones do not run. Table configs come from the
 * first entry of pool_tables, keyed by the numeric strings of its pool8 object.
 */
using System;
using System.Collections.Generic;
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Lobby.GameConfig;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Billiards.Modules.Scratch;
using Assets.Scripts.ActionPool.Gacha;
using Assets.Scripts.Billiards.Modules.Table.PowerUp;
using Assets.Scripts.ActionPool.PowerUp;

namespace Assets.Scripts.Billiards.Modules.Lobby.Commands
{
	public class ParseGameConfigCommand : Command
	{
		[Inject]
		public ConfigModel ConfigModel { get; set; }

		[Inject]
		public JSON Data { get; set; }

		[Inject]
		public ScratchModel ScratchModel { get; set; }

		[Inject]
		public PowerUpsConfigModel PowerUpsModel { get; set; }

		[Inject]
		public GachaConfigModel GachaConfigModel { get; set; }

		public override void Execute()
		{
			ParsePowerUps(Data);
			ParsePoolTables(Data);
			ParseScratchcards();
			ParseGachaInfo(Data);
		}

		private void ParseGachaInfo(JSON data)
		{
			if (data.HasField("gacha"))
			{
				JSON gachaJson = data.GetField("gacha");
				
				if (gachaJson.HasField("boxes"))
				{
					var boxes = gachaJson["boxes"].list;
					// Box IDs are positions in the boxes array: the first box is 0, the second 1.
					int boxId = 0;

					// The dictionary is replaced only when both gacha and boxes are present;
					// otherwise the previous GachaConfig is kept.
					GachaConfigModel.GachaConfig = new Dictionary<int, GachaModel>();
					foreach (var box in boxes)
					{
						// A missing cost or items_number comes out as -1.
						var model = new GachaModel
						{
							cost = box.GetInt("cost", -1),
							itemsAmount = box.GetInt("items_number", -1)
						};

						GachaConfigModel.GachaConfig.Add(boxId, model);
						boxId++;
					}
				}
			}
		}

		private void ParsePowerUps(JSON data)
		{
			// Power-ups are merged into the existing PowerUpsConfig rather than cleared first. A
			// repeated id overwrites the earlier entry, and ids absent from this JSON stay.
			if (data.HasField("power_ups") && data["power_ups"].HasField("elements"))
			{
				var powerUps = data["power_ups"]["elements"].list;

				foreach (var powerUp in powerUps)
				{
					var powerUpModel = new PowerUpModel();
					// Missing numeric fields default to 0 and opponents_turn to false; id is cast
					// straight to PowerUpType.
					powerUpModel.Id = (PowerUpType)powerUp.GetInt("id", 0);
					powerUpModel.Category = powerUp.GetInt("category", 0);
					powerUpModel.Cost = powerUp.GetInt("cost", 0);
					powerUpModel.TimeCooldown = powerUp.GetInt("time_cooldown", 0);
					powerUpModel.BrokeTimeCooldown = powerUp.GetInt("broke_time_cooldown", 0);
					powerUpModel.ActiveTime = powerUp.GetInt("active_time", 0);
					powerUpModel.RoundCooldown = powerUp.GetInt("round_cooldown", 0);
					powerUpModel.BrokeRoundCooldown = powerUp.GetInt("broke_round_cooldown", 0);
					powerUpModel.ActiveRounds = powerUp.GetInt("active_round", 0);
					powerUpModel.OpponentsTurnOnly = powerUp.GetBool("opponents_turn", false);
					if (powerUp.HasField("params"))
					{
						powerUpModel.Parameters = powerUp["params"];
					}
					else
					{
						powerUpModel.Parameters = new JSON();
					}

					PowerUpsModel.PowerUpsConfig[powerUpModel.Id] = powerUpModel;
				}
			}
		}

		private void SetupCupTablesLevel()
		{
			Dictionary<int,TableConfigData> regularTables = ConfigModel.TableConfigs.TableConfigs;
			Dictionary<int, TableConfigData> cupTables = ConfigModel.CupConfigs.TableConfigs;

			for (int i = 0; i < cupTables.Count; i++)
			{
				cupTables[i].LevelNeeded = regularTables[i].LevelNeeded;
			}
		}

		private List<int> ParseXpForGame(JSON obj)
		{
			var map = new Dictionary<int, int>();
			foreach (string index in obj.keys)
			{
				map[Convert.ToInt32(index)] = (int)obj[index]["xp_req"].n;
			}

			var list = new List<int>();
			for (int i = 0; i < 100; ++i)
			{
				if (map.ContainsKey(i))
				{
					list.Add(map[i]);
				}
			}
			return list;
		}

		private void ParsePoolTables(JSON data)
		{
			// Only the first element of pool_tables is read.
			var tables = data["pool_tables"][0];
			ConfigModel.TableConfigs = ParseGame(tables["pool8"]);
		}

		private void ParseCupTables(JSON data)
		{
			var tables = data["tournaments"]["cup"];
			ConfigModel.CupConfigs = ParseGame(tables["pool8"]);
		}

		private GameConfigData ParseGame(JSON obj)
		{
			var gameConfigData = new GameConfigData();
			foreach (string index in obj.keys)
			{
				var table = ParseTable(obj[index]);

				// Keys are numeric strings, e.g. "3" stores the table under 3; a non-numeric key
				// makes Convert.ToInt32 throw a FormatException.
				gameConfigData.TableConfigs[Convert.ToInt32(index)] = table;
			}
			return gameConfigData;
		}

		private TableConfigData ParseTable(JSON obj)
		{
			var table = new TableConfigData();
			// subtype is optional and keeps its default when absent.
			if (obj.HasField("subtype"))
				table.SubType = (int)obj["subtype"].n;

			table.Prize = (int)obj["prize"].n;
			table.Rank = (int)obj["rank"].n;
			table.Turn = (int)obj["turn"].n;
			table.Cost = (int)obj["cost"].n;
			table.TableTime = (int)obj["time"].n;
			table.TricksAllowed = obj["tricks_allowed"].n == 1;
			// pocket_declaration encodes two flags: 1 sets PocketDeclaration, 2 sets
			// ConstantPocketDeclaration, and any other value leaves both false.
			table.PocketDeclaration = obj["pocket_declaration"].n == 1;
			table.ConstantPocketDeclaration = obj["pocket_declaration"].n == 2;
			table.RewardPointWin = (int)obj["rewardPointWin"].n;
			table.RewardPointLost = (int)obj["rewardPointLost"].n;
			table.ShowRuler = obj["show_ruler"].n == 1;

			// Every parsed table starts at level 1; nothing else in this parse changes it.
			table.LevelNeeded = 1;

			return table;
		}

		private void ParseScratchcards()
		{
			var obj = Data["scratch_cards"];
			// The version is read as a float and truncated, e.g. 3.0 gives 3.
			ScratchModel.Version = (int)obj["version"].f;

			// Rewards are cleared before refilling, so they match the items array in order.
			ScratchModel.Rewards.Clear();
			var items = obj["items"].list;
			foreach (var item in items)
			{
				var scratchReward = new ScratchReward((int)item["quantity"].f);
				ScratchModel.Rewards.Add(scratchReward);
			}
		}
	}
}
