// Stand-in for the server's cups: a bracket of eight players on one stake table, at its own SGS location where its
// members get the players' status, their table when both players of their slot are there, and each other's match reports.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using static GameServer.Program;

namespace GameServer
{
	class Cup
	{
		public const int Size = 8, Rounds = 3;
		public static readonly List<Cup> All = new List<Cup>();
		public string Location;
		public int Table;
		public readonly List<Player> Players = new List<Player>();
		public readonly List<(int winner, int round)> Winners = new List<(int, int)>();
		readonly Dictionary<int, StreamWriter> connected = new Dictionary<int, StreamWriter>();

		/// <summary>p joins the first cup of the table with a free place, or a new one.</summary>
		public static JsonObject Subscribe(Player p, int table)
		{
			if (table <= 0 || table >= Game.TableCount)
				return new JsonObject { ["status"] = "Fail", ["tournament_id"] = "" };
			var cup = All.FirstOrDefault(c => c.Table == table && c.Players.Contains(p))
				?? All.FirstOrDefault(c => c.Table == table && c.Players.Count < Size);
			if (cup == null)
				All.Add(cup = new Cup { Table = table, Location = "cup-" + table + "-" + (All.Count + 1) });
			if (!cup.Players.Contains(p))
				cup.Players.Add(p);
			return new JsonObject { ["status"] = "Ok", ["tournament_id"] = cup.Location };
		}

		/// <summary>A table game of two players who meet in a slot of the round they play: the winner goes on, and everyone at
		/// the cup is told.</summary>
		public static void GameOver(Player winner, Player loser)
		{
			var pair = new[] { winner.Id, loser.Id };
			foreach (var cup in All.Where(c => c.Players.Contains(winner)).ToList())
			{
				int round = cup.Round(winner.Id);
				if (!Enumerable.Range(0, Size >> (round + 1)).Any(row => pair.Contains(cup.Seat(round, 2 * row)) && pair.Contains(cup.Seat(round, 2 * row + 1))))
					continue;
				cup.Winners.Add((winner.Id, round));
				cup.Cast("new_winner", () => new JsonObject { ["winner_id"] = winner.Id, ["round_id"] = round });
			}
		}

		public static Cup Find(string location, Player p) => All.FirstOrDefault(c => c.Location == location && c.Players.Contains(p));

		/// <summary>The round a player plays now: one more for each match won.</summary>
		int Round(int id) => Winners.Count(w => w.winner == id);

		/// <summary>Who plays in a slot: round 0 in the order they came, later rounds the winners of the two slots before.</summary>
		int Seat(int round, int index)
		{
			if (round == 0)
				return index < Players.Count ? Players[index].Id : -1;
			int from = Seat(round - 1, 2 * index), other = Seat(round - 1, 2 * index + 1);
			return Winners.Contains((from, round - 1)) ? from : Winners.Contains((other, round - 1)) ? other : -1;
		}

		/// <summary>players_status_update: the players, every slot of the bracket and the winners so far.</summary>
		public JsonObject Status()
		{
			var slots = new JsonArray();
			for (int round = 0; round < Rounds; round++)
				for (int row = 0; row < Size >> (round + 1); row++)
					slots.Add(new JsonObject { ["round"] = round, ["row"] = row, ["left_player_id"] = Seat(round, 2 * row), ["right_player_id"] = Seat(round, 2 * row + 1) });
			return new JsonObject
			{
				["players"] = new JsonArray(Players.Select(p => (JsonNode)new JsonObject
				{
					["user_id"] = p.Id, ["user_games_won"] = p.GamesWon, ["user_games_played"] = p.GamesPlayed, ["user_total_won_coins"] = p.WonCoins,
					["img_url"] = p.ImgUrl, ["user_name"] = p.Nick, ["country"] = p.Country, ["connected"] = connected.ContainsKey(p.Id),
				}).ToArray()),
				["cup"] = slots,
				["winners"] = new JsonArray(Winners.Select(w => (JsonNode)new JsonObject { ["winner_id"] = w.winner, ["round_id"] = w.round }).ToArray()),
			};
		}

		/// <summary>
		/// A member's connection to the cup's location: everyone connected gets the players' status when someone comes,
		/// and the match reports of the members, with the round they are of.
		/// </summary>
		public async Task Serve(Player p, StreamReader reader, StreamWriter writer)
		{
			Send(writer, new JsonObject { ["t"] = "login_ok" });
			lock (Game.Players)
				connected[p.Id] = writer;
			Cast("players_status_update", () => Status());
			StartGames();
			try
			{
				string line;
				while ((line = await reader.ReadLineAsync()) != null)
				{
					var message = JsonNode.Parse(line) as JsonObject;
					if ((string)message?["t"] == "ping")
						Send(writer, new JsonObject { ["t"] = "pong" });
					else if ((string)message?["t"] == "logic" && (string)message["name"] == "gameplay_status_update" && JsonNode.Parse((string)message["params"]) is JsonObject report)
						Cast("gameplay_status_update", () =>
						{
							report["round"] = Round(p.Id);
							return report;
						});
				}
			}
			finally
			{
				lock (Game.Players)
					connected.Remove(p.Id);
			}
		}

		/// <summary>Each slot whose two players are both at the cup and have no table yet gets one: each is sent to it.</summary>
		void StartGames()
		{
			var sends = new List<(StreamWriter, JsonObject)>();
			lock (Game.Players)
				for (int round = 0; round < Rounds; round++)
					for (int row = 0; row < Size >> (round + 1); row++)
					{
						var seats = new[] { Seat(round, 2 * row), Seat(round, 2 * row + 1) }.Select(id => Players.FirstOrDefault(q => q.Id == id)).ToArray();
						string location = "pool8-" + Location + "-" + round + "-" + row;
						if (!seats.All(q => q != null && connected.ContainsKey(q.Id)) || GameServer.Table.All.ContainsKey(location))
							continue;
						GameServer.Table.All[location] = new GameServer.Table { Location = location, Seats = seats, GameId = GameServer.Table.All.Count + 1, Level = Table };
						for (int i = 0; i < 2; i++)
							sends.Add((connected[seats[i].Id], new JsonObject { ["opponent_id"] = seats[1 - i].Id, ["location_id"] = location }));
					}
			foreach (var (w, game) in sends)
				Send(w, new JsonObject { ["t"] = "logic", ["name"] = "find_game", ["params"] = game.ToJsonString() });
		}

		void Cast(string name, Func<JsonObject> payload)
		{
			string json;
			List<StreamWriter> to;
			lock (Game.Players)
			{
				json = payload().ToJsonString();
				to = connected.Values.ToList();
			}
			foreach (var w in to)
				Send(w, new JsonObject { ["t"] = "logic", ["name"] = name, ["params"] = json });
		}
	}
}
