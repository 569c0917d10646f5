// Stand-in for the game's server logic: the players it keeps in memory, the config it hands out and its
// answers to the SGS logic messages, in the fields that the game's handlers read.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	class Player
	{
		public int Id;
		public string GuestId, Sid, Nick, ImgUrl = "", Country = "US", Uid = "";
		public int UseCount, Level = 1, DailyDay, DailyWeek = 1, WarmupPrize = 100, ScratchPrize, SearchingTable = -1;
		public long ScratchCards = 1, BallsPotted, HighestBreak, PlayTime, WonCoins, GamesPlayed, GamesWon, LastCoinsBonus, LastDailyBonus;
		public Dictionary<string, long> Money = new Dictionary<string, long> { ["coins"] = 1000, ["gift_points"] = 50, ["hearts"] = 5, ["rewardPoints"] = 0 };
		public List<string> Items = Game.Categories.Select(c => c.Items[0].Id).ToList();
		public Dictionary<string, string> Active = Game.Categories.ToDictionary(c => c.ActiveKey, c => c.Items[0].Id);
		public Dictionary<string, int> Settings = new Dictionary<string, int> { ["sound_enabled"] = 1, ["music_enabled"] = 1, ["chat_enabled"] = 1, ["auto_reconnect_enabled"] = 1 };
		public int[] Slots = { 0, 1, 2 };
		public Dictionary<string, bool> Extras = new Dictionary<string, bool>();
		public List<int> ClaimedOffers = new List<int>();
		public HashSet<int> InvitedBy = new HashSet<int>();
	}

	class Item
	{
		public string Id, Currency;
		public int Price;
		public Category Category;
	}

	class Category
	{
		public string Key, ActiveKey, GachaType;
		public Item[] Items;

		public Category(string key, string activeKey, string gachaType, params (string id, int price, string currency)[] items)
		{
			Key = key;
			ActiveKey = activeKey;
			GachaType = gachaType;
			Items = items.Select(i => new Item { Id = i.id, Price = i.price, Currency = i.currency, Category = this }).ToArray();
		}
	}

	static class Game
	{
		public const string NotEnoughMoney = "Not enough money";
		const int CoinsBonusAmount = 50, CoinsBonusInterval = 1800, DailyInterval = 86400, RewardPointsForBox = 100;
		public const int RewardPointWin = 15, RewardPointLost = 5;

		public static readonly Category[] Categories =
		{
			new Category("cue_view", "active_cue", "cue", ("cue_0", 0, "coins"), ("cue_1", 200, "coins"), ("cue_2", 30, "gift_points"), ("cue_3", 0, "ads")),
			new Category("avatar_frame", "active_avatar_border", "border", ("frame_0", 0, "coins"), ("frame_1", 150, "coins"), ("frame_2", 20, "gift_points")),
			new Category("avatar_view", "active_avatar_view", "avatar", ("avatar_0", 0, "coins"), ("avatar_1", 100, "coins"), ("avatar_2", 0, "ads")),
			new Category("balls_view", "active_balls", "balls", ("balls_0", 0, "coins"), ("balls_1", 300, "coins"), ("balls_2", 40, "gift_points")),
		};
		static readonly Item[] AllItems = Categories.SelectMany(c => c.Items).ToArray();
		static readonly Dictionary<string, (string currency, int amount, int price)> CurrencyPacks = new Dictionary<string, (string, int, int)>
		{
			["coins_500"] = ("coins", 500, 10), ["hearts_5"] = ("hearts", 5, 15),
		};
		/// <summary>The special offers (promotion id, action, its item or address, priority), one of each action.</summary>
		static readonly (int id, string action, string data, int priority)[] Offers =
		{
			(1, "OPEN_SHOP", "COINS", 10), (2, "BUY_ITEM", "gem_50", 20), (3, "ADD_ITEM", "frame_1", 30),
			(4, "OPEN_URL", "http://www.pool-app.example/news", 40), (5, "DISPLAY_MESSAGE", null, 50), (6, "SHOW_ADS", null, 60),
		};
		static readonly int[] TableCosts = { 0, 1, 1, 2, 3 }, BoxCosts = { -1, 20, 50 }, BoxItems = { 1, 2, 3 }, ScratchPrizes = { 10, 50, 100, 500 };

		public static readonly List<Player> Players = new List<Player>();
		public static int TableCount => TableCosts.Length;

		/// <summary>Sends a logic message to another player, if online; set by the program.</summary>
		public static Action<Player, string, JsonNode> Push = delegate { };

		public static long Now { get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

		public static Player Login(string guestId)
		{
			var p = Players.FirstOrDefault(x => !string.IsNullOrEmpty(guestId) && x.GuestId == guestId);
			if (p == null)
			{
				p = new Player { Id = Players.Count + 1 };
				p.GuestId = string.IsNullOrEmpty(guestId) ? "guest-" + p.Id : guestId;
				p.Nick = "";
				Players.Add(p);
			}
			p.UseCount++;
			p.Sid = Guid.NewGuid().ToString("N");
			return p;
		}

		/// <summary>The replies, as (message name, payload), to one logic message of player p.</summary>
		public static List<(string, JsonNode)> Handle(Player p, string name, JsonObject a)
		{
			var replies = new List<(string, JsonNode)>();
			JsonNode reply;
			switch (name)
			{
				case "load_config": reply = Config(); break;
				case "game_state_load":
					// While the warmup bonus waits, every game state is followed by its announcement.
					replies.Add((name, GameState(p)));
					if (p.WarmupPrize == 0)
						return replies;
					name = "bonus_warmup_granted";
					reply = new JsonObject { ["first_match_prize"] = p.WarmupPrize };
					break;
				case "get_player_profile": reply = Profile(Players.FirstOrDefault(x => x.Id == Int(a, "user_id")) ?? new Player { Id = Int(a, "user_id"), Nick = "Player" + Int(a, "user_id") }); break;
				case "get_current_games_info": reply = GamesInfo(); break;
				case "buy_table_item": reply = BuyItem(p, Str(a, "item_id")); break;
				case "buy_item": reply = BuyItem(p, Str(a, "item")); break;
				case "buy_currency": reply = BuyCurrency(p, Str(a, "item_id")); break;
				case "buy_gatcha_box": reply = BuyBox(p, Int(a, "box_id"), false); break;
				case "claim_reward_points": reply = BuyBox(p, 0, true); break;
				case "convert_currency": reply = Convert(p, a["from"] as JsonObject, a["to"] as JsonObject); break;
				case "set_active_table_element": reply = SetActive(p, Str(a, "item")); break;
				case "collect_coins_bounus": reply = CoinsBonus(p); break;
				case "collect_warmup_bonus":
					reply = p.WarmupPrize > 0 ? Pay(p, "claim", 0, () => { p.Money["coins"] += p.WarmupPrize; p.WarmupPrize = 0; }) : Error("No warmup bonus to collect");
					break;
				case "get_progressive_bonus": reply = DailyBonus(p); break;
				case "collect_progressive_bonus": reply = CollectDailyBonus(p); break;
				case "get_scratch_card": reply = Ok(new JsonObject { ["version"] = 1, ["scratch_cards_amount"] = p.ScratchCards }); break;
				case "scratch_card_charged": reply = ChargeScratchCard(p); break;
				case "award_scratch_card_prize":
					reply = p.ScratchPrize > 0 ? Pay(p, "claim", 0, () => { p.Money["coins"] += p.ScratchPrize; p.ScratchPrize = 0; }) : Error("No scratch card charged");
					break;
				case "find_game":
					// The opponent is shown the player as the request names him.
					(p.Nick, p.ImgUrl, p.Country) = (Str(a, "user_name") ?? p.Nick, Str(a, "img_url") ?? p.ImgUrl, Str(a, "country") ?? p.Country);
					reply = FindGame(p, Int(a, "table_id"));
					break;
				case "find_game_exit": p.SearchingTable = -1; return replies;
				case "get_friends_total_winnings":
					reply = new JsonObject { ["highscores"] = new JsonArray(new JsonObject { ["user_id"] = p.Id, ["total_winnings"] = p.WonCoins }) };
					break;
				case "subscribe_to_tournament_req": reply = Cup.Subscribe(p, Int(a, "table_id")); break;
				case "accept_invite": reply = AcceptInvite(p, Players.FirstOrDefault(x => x.Id == Int(a, "oponent_id"))); break;
				case "get_crm_offers": reply = new JsonObject { ["crm_offers"] = Array(Offers.Where(o => !p.ClaimedOffers.Contains(o.id)).Select(Offer)) }; break;
				case "claim_crm_offer": reply = ClaimOffer(p, Int(a, "promotion_id")); break;
				case "get_retention_bonus": case "claim_retention_bonus": reply = Error("No retention bonus"); break;
				case "set_social_info":
					p.Nick = Str(a, "nick") ?? p.Nick;
					p.ImgUrl = Str(a, "img_url") ?? p.ImgUrl;
					p.Country = Str(a, "country") ?? p.Country;
					p.Uid = Str(a, "uid") ?? p.Uid;
					reply = Ok(new JsonObject());
					break;
				case "change_settings":
				case "change_powerupslots":
					foreach (var key in p.Settings.Keys.ToList())
						if (a.ContainsKey(key))
							p.Settings[key] = Int(a, key);
					for (int i = 0; i < p.Slots.Length; i++)
						if (a.ContainsKey("slot" + i))
							p.Slots[i] = Int(a, "slot" + i);
					reply = Ok(new JsonObject());
					break;
				case "set_extra_param":
					p.Extras[Str(a, "key")] = a["value"]?.GetValue<bool>() ?? false;
					reply = Ok(new JsonObject());
					break;
				case "invite_oponent": Invite(p, Players.FirstOrDefault(x => x.Id == Int(a, "oponent_id"))); return replies;
				case "cancel_invite": Players.FirstOrDefault(x => x.Id == Int(a, "oponent_id"))?.InvitedBy.Remove(p.Id); p.InvitedBy.Remove(Int(a, "oponent_id")); return replies;
				case "session_started": return replies;
				case "rematch": Table.All.Values.LastOrDefault(t => t.Side(p) >= 0)?.RequestRematch(p); return replies;
				default: reply = Error("Unknown message " + name); break;
			}
			replies.Add((name, reply));
			return replies;
		}

		static JsonObject Config()
		{
			var tables = new JsonObject();
			for (int i = 0; i < TableCosts.Length; i++)
				tables[i.ToString()] = new JsonObject
				{
					["subtype"] = 0, ["prize"] = 100 * i, ["rank"] = i, ["turn"] = 30, ["cost"] = TableCosts[i], ["time"] = 600,
					["tricks_allowed"] = 1, ["pocket_declaration"] = i > 2 ? 1 : 0, ["rewardPointWin"] = RewardPointWin, ["rewardPointLost"] = RewardPointLost, ["show_ruler"] = i < 2 ? 1 : 0,
				};
			var items = new JsonObject();
			foreach (var c in Categories)
				items[c.Key] = Array(c.Items.Select((item, order) => new JsonObject { ["id"] = item.Id, ["price"] = item.Price, ["currency"] = item.Currency, ["order_value"] = order }));
			return new JsonObject
			{
				["features"] = new JsonObject { ["progressive_bonus"] = 1, ["scratch_cards"] = 1, ["guest_convert_proposal"] = 1, ["instant_concede"] = 1, ["special_offers"] = 1, ["shop_tooltip"] = 1 },
				["power_ups"] = new JsonObject { ["elements"] = Array(Enumerable.Range(0, 4).Select(id => new JsonObject { ["id"] = id, ["category"] = Math.Min(id, 2), ["cost"] = 10 * (id + 1), ["time_cooldown"] = 30000, ["active_round"] = 1, ["params"] = new JsonObject { ["power"] = id == 0 ? 3 : 1 } })) },
				["pool_tables"] = new JsonArray(new JsonObject { ["pool8"] = tables }),
				["scratch_cards"] = new JsonObject { ["version"] = 1, ["items"] = Array(ScratchPrizes.Select(q => new JsonObject { ["quantity"] = q })) },
				["gacha"] = new JsonObject { ["boxes"] = Array(BoxCosts.Select((cost, i) => new JsonObject { ["cost"] = cost, ["items_number"] = BoxItems[i] })) },
				["table_items"] = items,
				// The store's products, by the id and sku that RegisterNativePaymentsCommand registers; their price is the store's.
				["shop"] = new JsonObject { ["gold"] = Array(new[] { ("1", "gem_50"), ("2", "gem_325"), ("3", "gem_1450") }.Select(s => new JsonObject { ["id"] = s.Item1, ["sku"] = s.Item2 })), ["gamechips"] = new JsonArray() },
				["achievements_data"] = new JsonArray(new JsonObject { ["raw_name"] = "games_won", ["levels"] = new JsonArray(1, 10, 100), ["show_in_profile"] = 1 }),
				["progressive_bonus"] = new JsonObject { ["bonus_interval_duration"] = DailyInterval },
			};
		}

		static JsonObject PlayerInfo(Player p)
		{
			return new JsonObject
			{
				["player_info"] = new JsonObject
				{
					["currency"] = new JsonObject(p.Money.Select(m => KeyValuePair.Create(m.Key, (JsonNode)m.Value))),
					["scratch_cards_amount"] = p.ScratchCards,
					["active_table_items"] = new JsonObject(p.Active.Select(m => KeyValuePair.Create(m.Key, (JsonNode)m.Value))),
					["player_table_items"] = Array(p.Items.Select(i => (JsonNode)i)),
					["balls_potted"] = p.BallsPotted, ["highest_break"] = p.HighestBreak, ["total_play_time"] = p.PlayTime,
					["total_won_coins"] = p.WonCoins, ["games_played"] = p.GamesPlayed,
					["last_progressive_bonus_awarded_timestamp"] = p.LastDailyBonus, ["last_coins_bonus_awarded_timestamp"] = p.LastCoinsBonus,
				},
				["social"] = new JsonObject { ["nick"] = p.Nick, ["country"] = p.Country, ["img_url"] = p.ImgUrl },
				["games"] = Games(p),
				["server_timestamp"] = Now,
			};
		}

		static JsonObject Games(Player p)
		{
			var stats = new JsonObject { ["games_won"] = p.GamesWon, ["games_played"] = p.GamesPlayed, ["tournaments_won"] = 0, ["tournaments_played"] = 0, ["daily_won_coins"] = 0 };
			return new JsonObject { ["games"] = new JsonArray(new JsonObject { ["game_id"] = "pool8", ["level"] = p.Level, ["stats"] = stats, ["user_achievements"] = new JsonArray() }) };
		}

		static JsonObject GameState(Player p)
		{
			var state = PlayerInfo(p);
			state["settings"] = new JsonObject(p.Settings.Select(m => KeyValuePair.Create(m.Key, (JsonNode)m.Value)));
			state["powerupslots"] = new JsonObject(p.Slots.Select((s, i) => KeyValuePair.Create("slot" + i, (JsonNode)s)));
			state["extras_params"] = Array(p.Extras.Select(e => new JsonObject { ["key"] = e.Key, ["value"] = e.Value }));
			return state;
		}

		static JsonObject Profile(Player p)
		{
			return new JsonObject
			{
				["user_id"] = p.Id,
				["player_info"] = new JsonObject { ["total_won_coins"] = p.WonCoins, ["highest_break"] = p.HighestBreak },
				["social"] = new JsonObject { ["social"] = new JsonObject { ["nick"] = p.Nick, ["img_url"] = p.ImgUrl, ["country"] = p.Country } },
				["games"] = Games(p),
			};
		}

		static JsonObject GamesInfo()
		{
			var pool8 = new JsonObject();
			var cup = new JsonObject();
			for (int i = 1; i < TableCosts.Length; i++)
			{
				pool8[i.ToString()] = Players.Count(x => x.SearchingTable == i);
				cup[i.ToString()] = 0;
			}
			return new JsonObject { ["pool8"] = pool8, ["tournaments"] = new JsonObject { ["cup"] = new JsonObject { ["pool8"] = cup } } };
		}

		static JsonObject BuyItem(Player p, string id)
		{
			var item = AllItems.FirstOrDefault(i => i.Id == id);
			if (item == null)
				return Error("Unknown item " + id);
			var itemJson = new JsonObject { ["id"] = item.Id, ["price"] = item.Price, ["currency"] = item.Currency, ["type"] = item.Category.Key };
			var reply = p.Items.Contains(id) ? Error("Item already owned") : Pay(p, item.Currency, item.Price, () => p.Items.Add(id));
			reply["item"] = itemJson;
			return reply;
		}

		static JsonObject BuyCurrency(Player p, string id)
		{
			(string currency, int amount, int price) pack;
			if (id == null || !CurrencyPacks.TryGetValue(id, out pack))
				return Error("Unknown item " + id);
			var reply = Pay(p, "gift_points", pack.price, () => p.Money[pack.currency] += pack.amount);
			reply["item"] = new JsonObject { ["id"] = id, ["price"] = pack.price };
			return reply;
		}

		/// <summary>A box from the shop costs gift points (none for an ad box); the reward-points box costs 100 points.</summary>
		static JsonObject BuyBox(Player p, int boxId, bool forRewardPoints)
		{
			if (boxId < 0 || boxId >= BoxCosts.Length)
				return Error("Unknown box " + boxId);
			var contents = new JsonArray();
			Action open = () =>
			{
				for (int n = 0; n < BoxItems[boxId]; n++)
				{
					var item = AllItems.FirstOrDefault(i => !p.Items.Contains(i.Id));
					if (item != null)
						p.Items.Add(item.Id);
					else
						p.Money["coins"] += 100;
					contents.Add(item != null ? new JsonObject { ["id"] = item.Id, ["type"] = item.Category.GachaType, ["quantity"] = 1 }
						: new JsonObject { ["id"] = "coins", ["type"] = "COINS", ["quantity"] = 100 });
				}
			};
			var reply = forRewardPoints ? Pay(p, "rewardPoints", RewardPointsForBox, open) : Pay(p, BoxCosts[boxId] < 0 ? "ads" : "gift_points", BoxCosts[boxId], open);
			reply["box_id"] = boxId;
			if (!reply.ContainsKey("error"))
				reply["items"] = contents;
			return reply;
		}

		/// <summary>Turns one currency into another; "claim" and "ads" as the source give the target amount free.</summary>
		static JsonObject Convert(Player p, JsonObject from, JsonObject to)
		{
			string source = Str(from, "currency"), target = Str(to, "currency");
			if (target == null || !p.Money.ContainsKey(target))
				return Error("Unknown currency");
			return Pay(p, source, Int(from, "value"), () => p.Money[target] += Int(to, "value"));
		}

		static JsonObject SetActive(Player p, string id)
		{
			var item = AllItems.FirstOrDefault(i => i.Id == id);
			if (item == null || !p.Items.Contains(id))
				return Error("Item not owned");
			p.Active[item.Category.ActiveKey] = id;
			return Ok(PlayerInfo(p));
		}

		static JsonObject CoinsBonus(Player p)
		{
			if (Now - p.LastCoinsBonus < CoinsBonusInterval)
			{
				var early = PlayerInfo(p);
				early["error"] = "Bonus not ready yet";
				return early;
			}
			return Pay(p, "claim", 0, () => { p.Money["coins"] += CoinsBonusAmount; p.LastCoinsBonus = Now; });
		}

		static JsonObject DailyBonus(Player p)
		{
			var days = new JsonArray();
			for (int d = 0; d < 7; d++)
				days.Add(new JsonObject
				{
					["bonus_type"] = d == 6 ? "mega" : d == 3 ? "special" : "normal",
					["rewards"] = new JsonObject { ["guaranteed"] = new JsonArray(DailyReward("coins", 50 * (d + 1)), DailyReward("scratches", d == 6 ? 3 : 1)) },
				});
			var reply = new JsonObject { ["active_day"] = p.DailyDay, ["active_week"] = p.DailyWeek, ["progressive_bonus"] = days, ["last_progressive_bonus_awarded_timestamp"] = p.LastDailyBonus };
			if (Now - p.LastDailyBonus < DailyInterval)
				reply["error"] = "Bonus already collected";
			return reply;
		}

		static JsonObject DailyReward(string item, int quantity) { return new JsonObject { ["item"] = item, ["quantity"] = quantity }; }

		static JsonObject CollectDailyBonus(Player p)
		{
			if (Now - p.LastDailyBonus < DailyInterval)
				return Error("Bonus already collected");
			int coins = 50 * (p.DailyDay + 1), scratches = p.DailyDay == 6 ? 3 : 1;
			p.Money["coins"] += coins;
			p.ScratchCards += scratches;
			p.LastDailyBonus = Now;
			p.DailyWeek += (p.DailyDay + 1) / 7;
			p.DailyDay = (p.DailyDay + 1) % 7;
			var reply = PlayerInfo(p);
			reply["status"] = "OK";
			reply["awarded_bonuses"] = new JsonArray(DailyReward("coins", coins), DailyReward("scratches", scratches));
			return reply;
		}

		static JsonObject Offer((int id, string action, string data, int priority) o)
		{
			var payload = new JsonObject { ["places"] = new JsonArray("MAIN_LOBBY", "GAME_RESULTS") };
			if (o.data != null)
				payload[o.action == "OPEN_URL" ? "url" : "item"] = o.data;
			return new JsonObject
			{
				["promotion_id"] = o.id, ["action_type"] = o.action, ["priority"] = o.priority, ["payload"] = payload,
				["banner_urls"] = new JsonObject { ["en"] = "http://cdn.example/crm/banner_" + o.id + ".json" },
			};
		}

		/// <summary>An offer is claimed once; an add-item offer gives its item.</summary>
		static JsonObject ClaimOffer(Player p, int id)
		{
			var offer = Offers.FirstOrDefault(o => o.id == id);
			if (offer.id == 0 || p.ClaimedOffers.Contains(id))
				return Error("No such offer");
			return Pay(p, "claim", 0, () =>
			{
				p.ClaimedOffers.Add(id);
				if (offer.action == "ADD_ITEM" && !p.Items.Contains(offer.data))
					p.Items.Add(offer.data);
			});
		}

		static JsonObject ChargeScratchCard(Player p)
		{
			if (p.ScratchCards <= 0)
				return Error(NotEnoughMoney);
			p.ScratchCards--;
			p.ScratchPrize = ScratchPrizes[(int)(p.ScratchCards % ScratchPrizes.Length)];
			var reply = Ok(PlayerInfo(p));
			reply["prize"] = p.ScratchPrize;
			return reply;
		}

		static JsonObject FindGame(Player p, int table)
		{
			if (table <= 0 || table >= TableCosts.Length)
				return new JsonObject { ["status"] = "fail", ["error"] = "Unknown table" };
			if (p.Money["hearts"] < TableCosts[table])
				return new JsonObject { ["status"] = "fail", ["error"] = NotEnoughMoney };
			var q = Players.FirstOrDefault(x => x != p && x.SearchingTable == table);
			if (q == null)
			{
				p.SearchingTable = table;
				return new JsonObject { ["status"] = "searching" };
			}
			q.SearchingTable = p.SearchingTable = -1;
			q.Money["hearts"] -= TableCosts[table];
			p.Money["hearts"] -= TableCosts[table];
			string location = "pool8-" + q.Id + "-" + p.Id;
			Table.All[location] = new Table { Location = location, Seats = new[] { q, p }, GameId = Table.All.Count + 1, Level = table };
			Push(q, "find_game", Opponent(p, location));
			return Opponent(q, location);
		}

		/// <summary>What a matched player learns of the opponent o, with the table location both join.</summary>
		static JsonObject Opponent(Player o, string location)
		{
			return new JsonObject
			{
				["status"] = "success", ["opponent_id"] = o.Id, ["location_id"] = location, ["opponent_name"] = o.Nick, ["opponent_img_url"] = o.ImgUrl,
				["opponent_country"] = o.Country, ["opponent_active_avatar_border"] = o.Active["active_avatar_border"], ["opponent_active_avatar_view"] = o.Active["active_avatar_view"],
				["opponent_active_cue"] = o.Active["active_cue"], ["opponent_games_played"] = o.GamesPlayed, ["opponent_games_won"] = o.GamesWon,
			};
		}

		/// <summary>The invited player q gets the invite from p, to accept or cancel.</summary>
		static void Invite(Player p, Player q)
		{
			if (q == null)
				return;
			q.InvitedBy.Add(p.Id);
			Push(q, "invite_oponent", new JsonObject { ["oponent_id"] = p.Id, ["opponent_uid"] = p.Uid, ["opponent_name"] = p.Nick, ["opponent_img_url"] = p.ImgUrl, ["invitation_id"] = p.Id + "-" + q.Id });
		}

		/// <summary>p accepts the invite of o: both are told of the challenge table.</summary>
		static JsonObject AcceptInvite(Player p, Player o)
		{
			if (o == null || !p.InvitedBy.Remove(o.Id))
				return Error("Invitation not found");
			string location = "pool8-" + o.Id + "-" + p.Id;
			Push(o, "challenge", new JsonObject { ["opponent_id"] = p.Id, ["location_id"] = location, ["table_id"] = 1 });
			Push(p, "challenge", new JsonObject { ["opponent_id"] = o.Id, ["location_id"] = location, ["table_id"] = 1 });
			return Ok(new JsonObject());
		}

		/// <summary>
		/// Takes the price and runs the purchase, or answers the error that a short balance gets; "ads" and
		/// "claim" cost nothing.
		/// </summary>
		static JsonObject Pay(Player p, string currency, int price, Action buy)
		{
			long balance;
			if (currency != "ads" && currency != "claim")
			{
				if (currency == null || !p.Money.TryGetValue(currency, out balance) || price < 0)
					return Error("Unknown currency");
				if (balance < price)
					return Error(NotEnoughMoney);
				p.Money[currency] -= price;
			}
			buy();
			return Ok(PlayerInfo(p));
		}

		static JsonObject Ok(JsonObject reply)
		{
			reply["status"] = "Ok";
			return reply;
		}

		static JsonObject Error(string message) { return new JsonObject { ["error"] = message }; }

		static JsonArray Array(IEnumerable<JsonNode> nodes) { return new JsonArray(nodes.ToArray()); }

		static string Str(JsonObject o, string key)
		{
			var v = o?[key] as JsonValue;
			string s;
			return v != null && v.TryGetValue(out s) ? s : v?.ToString();
		}

		static int Int(JsonObject o, string key)
		{
			var v = o?[key] as JsonValue;
			int i;
			double d;
			return v == null ? 0 : v.TryGetValue(out i) ? i : v.TryGetValue(out d) ? (int)d : int.TryParse(v.ToString(), out i) ? i : 0;
		}
	}
}
