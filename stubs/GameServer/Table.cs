// Stand-in for the game server's 8-ball tables: the two players matched at a location, whose turn it is, their
// ball groups and declared pocket, worked out from the shots' ball logic that the shooter's game sends.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	class Table
	{
		const int White = 0, Black = 1, Wait = 1;
		public static readonly Dictionary<string, Table> All = new Dictionary<string, Table>();

		/// <summary>Sends a message to a player's table connection, if open; set by the program.</summary>
		public static Action<Player, string, JsonNode> Push = delegate { };

		public string Location;
		public Player[] Seats;
		public bool[] Joined = new bool[2];
		public int GameId, MoveId = 1, Round, Turn, SelectedHole = -1, Resigned = -1, Winner, Level = 1;
		public int[] Groups = { -1, -1 }, Potted = new int[2], Fouls = new int[2];
		public bool WhiteInHand = true, SelectHole, Over;
		public bool[] Rematch = new bool[2];

		public int Side(Player p) => Array.IndexOf(Seats, p);

		/// <summary>The messages, as (to, name, payload), that player p's table message brings.</summary>
		public List<(Player, string, JsonNode)> Handle(Player p, string name, JsonObject a)
		{
			var sent = new List<(Player, string, JsonNode)>();
			int side = Side(p);
			Player other = Seats[1 - side];
			switch (name)
			{
				case "join":
					Joined[side] = true;
					if (Joined.All(j => j))
						foreach (var s in Seats)
						{
							// The first ball positions build the game's table, which then takes its side.
							sent.Add((s, "ball_positions", new JsonObject { ["game_move_id"] = MoveId }));
							sent.Add((s, "game_start", new JsonObject { ["player_side"] = Side(s) }));
							sent.AddRange(Status(s));
						}
					break;
				case "chat_message":
					foreach (var s in Seats)
						sent.Add((s, "chat_message", new JsonObject { ["sender_id"] = p.Id, ["message_id"] = (string)a["message_id"] }));
					break;
				case "table_cue_move":
				case "table_cue_hit":
					if (side == Turn && !Over)
						sent.Add((other, "cue_position", a.DeepClone()));
					break;
				case "answer":
					if (side == Turn && SelectHole)
					{
						SelectedHole = (int)a["answer"];
						SelectHole = false;
						foreach (var s in Seats)
							sent.Add((s, "logic_status", LogicStatus(0, -1)));
					}
					break;
				case "ball_logic":
					if (side == Turn && !Over)
						sent.AddRange(Shot(a));
					break;
				case "surrender":
					Resigned = side;
					sent.AddRange(End(1 - side));
					break;
			}
			return sent;
		}

		/// <summary>A foul (the white pocketed or touching no ball) or a miss (none of the shooter's balls pocketed) passes the
		/// turn; the first ball pocketed decides the groups; the black ends the game, won if in the declared pocket of a
		/// shooter who had cleared their group.</summary>
		IEnumerable<(Player, string, JsonNode)> Shot(JsonObject a)
		{
			var board = (JsonArray)a["Board"]["Balls"];
			var history = ((JsonArray)a["Logic"]["Balls"]).Select(b => ((JsonArray)b["History"]).Select(h => ((string)h["HitType"], (int)h["Id"])).ToList()).ToList();
			int Type(int i) => (int)board[i]["Type"];
			var pocketed = Enumerable.Range(0, board.Count).Where(i => history[i].Any(h => h.Item1 == "HOLE")).ToList();
			bool foul = Enumerable.Range(0, board.Count).Any(i => Type(i) == White && (pocketed.Contains(i) || !history[i].Any(h => h.Item1 == "BALL")));
			var black = pocketed.FirstOrDefault(i => Type(i) == Black, -1);
			Potted[Turn] += pocketed.Count(i => Type(i) != White);
			Fouls[Turn] += foul ? 1 : 0;
			MoveId++;
			Round++;
			var sent = new List<(Player, string, JsonNode)> { (Seats[1 - Turn], "ball_positions", new JsonObject { ["game_move_id"] = MoveId, ["Board"] = a["Board"].DeepClone() }) };
			if (black >= 0)
			{
				int hole = history[black].Last(h => h.Item1 == "HOLE").Item2;
				bool won = !foul && SelectedHole == hole;
				return sent.Concat(End(won ? Turn : 1 - Turn));
			}
			var own = pocketed.Where(i => Type(i) > Black).ToList();
			if (Groups[Turn] < 0 && own.Count > 0)
			{
				Groups[Turn] = Type(own[0]);
				Groups[1 - Turn] = Groups[Turn] == 2 ? 3 : 2;
			}
			if (foul || !own.Any(i => Type(i) == Groups[Turn]))
				Turn = 1 - Turn;
			WhiteInHand = foul;
			// The black is next for a shooter with none of their group (any group while open) left on the table.
			SelectHole = !Enumerable.Range(0, board.Count).Any(i => Type(i) > Black && (Groups[Turn] < 0 || Type(i) == Groups[Turn]) && !(bool)board[i]["IsEliminated"]);
			SelectedHole = -1;
			foreach (var s in Seats)
			{
				sent.Add((s, "logic_status", LogicStatus(foul ? 2 : 0, foul ? Turn : -1)));
				sent.AddRange(Status(s));
			}
			return sent;
		}

		/// <summary>A rematch asked after the game: the opponent is told, and once both have asked a new game starts from the level's rack,
		/// the loser breaking.</summary>
		public void RequestRematch(Player p)
		{
			int side = Side(p);
			if (!Over || Rematch[side])
				return;
			Rematch[side] = true;
			if (!Rematch.All(r => r))
			{
				Push(Seats[1 - side], "rematch", new JsonObject { ["status"] = "requested" });
				return;
			}
			Turn = 1 - Winner;
			(Over, Rematch, Groups, Potted, Fouls, SelectHole, SelectedHole, Resigned, Round, WhiteInHand) = (false, new bool[2], new[] { -1, -1 }, new int[2], new int[2], false, -1, -1, 0, true);
			GameId++;
			MoveId++;
			var rack = JsonNode.Parse(System.IO.File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, "TableDescription", "table_" + Level + ".json")));
			foreach (var s in Seats)
			{
				Push(s, "rematch", new JsonObject { ["status"] = "success" });
				Push(s, "ball_positions", new JsonObject { ["game_move_id"] = MoveId, ["Board"] = rack.DeepClone() });
				foreach (var (to, name, payload) in Status(s))
					Push(to, name, payload);
			}
		}

		/// <summary>A player's table connection closed: the other is told the opponent left.</summary>
		public void Leave(Player p)
		{
			Push(Seats[1 - Side(p)], "rematch", new JsonObject { ["status"] = "left" });
		}

		IEnumerable<(Player, string, JsonNode)> End(int winner)
		{
			Over = true;
			Winner = winner;
			Cup.GameOver(Seats[winner], Seats[1 - winner]);
			// Each side's reward points of the table config, and its games counted; the total goes to the player's game state.
			foreach (var s in Seats)
			{
				s.Money["rewardPoints"] += s == Seats[winner] ? Game.RewardPointWin : Game.RewardPointLost;
				s.GamesPlayed++;
				s.GamesWon += s == Seats[winner] ? 1 : 0;
				Game.Push(s, "gs_game_results", new JsonObject { ["rewardPoints"] = s.Money["rewardPoints"] });
			}
			return Seats.SelectMany(s => new (Player, string, JsonNode)[]
			{
				(s, "status", StatusOf()),
				(s, "results", new JsonObject
				{
					["winner_id"] = Seats[winner].Id,
					["stats"] = new JsonObject(Seats.Select((q, i) => KeyValuePair.Create(q.Id.ToString(), (JsonNode)new JsonObject
					{
						["balls_potted"] = Potted[i], ["faults_count"] = Fouls[i], ["resigned"] = Resigned == i ? 1 : 0, ["points"] = i == winner ? 1 : 0,
					}))),
				}),
			});
		}

		/// <summary>Whose turn it is, then the game's logic status, which the game reads with the turn known.</summary>
		IEnumerable<(Player, string, JsonNode)> Status(Player s)
		{
			yield return (s, "status", StatusOf());
			yield return (s, "logic_status", LogicStatus(0, -1));
		}

		JsonObject StatusOf()
		{
			var status = new JsonObject
			{
				["current_player"] = Seats[Turn].Id, ["move_mode"] = Wait, ["turn_nr"] = MoveId,
				["last_move_start_time"] = Game.Now * 1000, ["server_current_time"] = Game.Now * 1000,
			};
			if (Resigned >= 0)
				status["side_resigned"] = Resigned;
			return status;
		}

		JsonObject LogicStatus(int eventId, int eventSide)
		{
			return new JsonObject
			{
				["game_id"] = GameId, ["game_move_id"] = MoveId, ["round_id"] = Round, ["player_balls_0"] = Groups[0], ["player_balls_1"] = Groups[1],
				["white_in_hand"] = WhiteInHand ? 1 : 0, ["select_hole"] = SelectHole ? 1 : 0, ["selected_hole_id"] = SelectedHole,
				["event"] = eventId, ["event_side"] = eventSide,
			};
		}
	}
}
