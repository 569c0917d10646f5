/*
 * Holds the string ids of the logic messages exchanged with the game server. The same string is
 * used as the id when sending a request and as the key when registering the signal that receives
 * replies. These are consts, so each value is compiled into every caller.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Services
{
	internal class LogicMessage
	{
		public const string SESSION_STARTED = "session_started";
		public const string LOAD_CONFIG = "load_config";
		public const string LOAD_GAMESTATE = "game_state_load";

		public const string SET_SOCIAL_INFO = "set_social_info";
		public const string CHANGE_SETTINGS = "change_settings";
		public const string CHANGE_POWERUP_SLOTS = "change_powerup_slots";

		/// <summary>
		/// The string sent is the value, not the constant's name. For example, GOLD_PURCHASED is
		/// sent as gift_points_purchased, GAMECHIPS_PURCHASED as coins_purchased and
		/// GET_FRIENDS_RANKINGS as get_friends_total_winnings.
		/// </summary>
		public const string FIND_GAME = "find_game";
		public const string FIND_GAME_EXIT = "find_game_exit";
		public const string BUY_GACHA_BOX = "buy_gatcha_box";
		public const string BUY_ITEM = "buy_item";
		public const string BUY_TABLE_ITEM = "buy_table_item";
		public const string BUY_CURRENCY = "buy_currency";
		public const string SCRATCH_CARDS_PURCHASED = "scratch_cards_purchased";
		public const string GOLD_PURCHASED = "gift_points_purchased";
		public const string GAMECHIPS_PURCHASED = "coins_purchased";
		public const string GET_PLAYER_PROFILE = "get_player_profile";
		public const string GAME_ENDED = "game_ended";
		public const string GAME_CANCELED = "game_cancelled";
		public const string RESULTS = "results";
		public const string GET_CURRENT_GAMES_INFO = "get_current_games_info";
		public const string GAMESTATE_GAME_RESULTS = "gs_game_results";
		public const string REMATCH = "rematch";
		public const string ONLINE_FRIENDS = "online_friends";
		public const string FRIENDS_AVAILABILITY_UPDATE = "friends_availability_updated";
		public const string SUBSCRIBE_TO_TOURNAMENT = "subscribe_to_tournament_req";
		public const string GET_FRIENDS_RANKINGS = "get_friends_total_winnings";
		public const string GET_RANKINGS = "get_rankings";

		/// <summary>
		/// Friend challenge ids, used both for requests and for the matching replies in
		/// FriendChallengeService.
		/// </summary>
		public const string INVITE_OPONENT = "invite_oponent";
		public const string CANCEL_INVITE = "cancel_invite";
		public const string ACCEPT_INVITE = "accept_invite";
		public const string CHALLENGE = "challenge";

		/// <summary>
		/// Bonus ids; COLLECT_RETENTION_BONUS is sent as claim_retention_bonus.
		/// </summary>
		public const string COLLECT_COINS_BONUS = "collect_coins_bounus";
		public const string COLLECT_WARMUP_BONUS = "collect_warmup_bonus";
		public const string GET_RETENTION_BONUS = "get_retention_bonus";
		public const string COLLECT_RETENTION_BONUS = "claim_retention_bonus";
		public const string ACHIEVEMENTS_GRANTED = "achievements_granted";
		public const string BONUS_WARMUP_GRANTED = "bonus_warmup_granted";

		public const string CHANGE_LANGUAGE = "change_language";

		/// <summary>
		/// Scratch card ids; ItemService sends and receives each one under the same value.
		/// </summary>
		public const string GET_SCRATCH_CARD = "get_scratch_card";
		public const string SCRATCH_CARD_CHARGED = "scratch_card_charged";
		public const string AWARD_SCRATCH_CARD_PRIZE = "award_scratch_card_prize";

		public const string GET_PROGRESSIVE_BONUS = "get_progressive_bonus";
		public const string COLLECT_PROGRESSIVE_BONUS = "collect_progressive_bonus";

		/// <summary>
		/// CRM offer ids: PlayerService fetches offers with GET_CRM_OFFERS and claims one by
		/// promotion_id with CLAIM_CRM_OFFER.
		/// </summary>
		public const string GET_CRM_OFFERS = "get_crm_offers";
		public const string CLAIM_CRM_OFFER = "claim_crm_offer";

		public const string CLAIM_REWARD_POINTS = "claim_reward_points";

		/// <summary>
		/// Replies to SET_ACTIVE_TABLE_ELEMENT go to the same player-info signal as replies to
		/// table item and currency purchases.
		/// </summary>
		public const string SET_ACTIVE_TABLE_ELEMENT = "set_active_table_element";
		public const string CONVERT_CURRENCY = "convert_currency";
		public const string SET_EXTRA = "set_extra_param";

		public LogicMessage()
		{
		}
	}
}
