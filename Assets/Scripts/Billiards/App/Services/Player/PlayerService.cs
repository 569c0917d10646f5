/*
 * Sends the player's game-state requests to the game server and maps the replies to injected
 * signals. GamestateService builds it on connect and calls InitHandlers, which points the message
 * handler at that connection and registers one signal per reply id. A reply that arrives later
 * reaches its signal as the raw data string. Most request methods build a small JSON object,
 * serialise it with Print() and send it; the rest send an empty payload. Several reply ids share
 * one signal, so listeners on that signal receive more than one kind of message.
 */
using Assets.Scripts.ActionPool.PowerUp;
using Assets.Scripts.ActionPool.PowerUp.Model;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.AchievementModels;
using Assets.Scripts.Billiards.App.Models.Currencies;
using Assets.Scripts.Billiards.App.Models.ItemModels;
using Assets.Scripts.Billiards.App.Models.ShopCategoryModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Data;

namespace Assets.Scripts.Billiards.App.Services.Player
{
	public class PlayerService: IPlayerService, IGamestateServiceHandler
	{
		[Inject]
		public ActivePowerupsModel PowerupSlotsModel { get; set; }

		[Inject]
		public OnLoadConfigMessageSignal OnLoadConfig { get; set; }

        [Inject]
        public OnLoadGamestateMessageSignal OnLoadGamestate { get; set; }


        [Inject]
        public OnLoadPlayerInfoSignal OnLoadPlayerInfoSignal { get; set; }

		[Inject]
		public OnGamestateGameResultsSignal OnGamestateGameResultsSignal { get; set; }

		[Inject]
		public OnGetPlayerProfileSignal OnGetPlayerProfile { get; set; }

		[Inject]
		public OnLoadGamesInfoMessageSignal OnLoadGameInfoMessage { get; set; }

		[Inject]
		public OnSubscribeToTournamentSignal OnSubscribeToTournament { get; set; }

		[Inject]
		public OnFriendsTotalWinnigsSignal OnFriendsTotalWinningsSignal { get; set; }

		[Inject]
		public OnOnlineFriendsSignal OnFriendsOnlineSignal { get; set; }

		[Inject]
		public OnAchievementsGrantedMessageSignal OnAchievementsGrantedMessageSignal { get; set; }

		[Inject]
		public OnChangeLanguageMessageSignal OnChangeLanguageMessageSignal { get; set; }

		[Inject]
		public OnWarmupBonusGrantedSignal OnWarmupBonusGrantedSignal { get; set; }

		[Inject]
		public OnGetProgressiveBonusSignal OnGetProgressiveBonusSignal { get; set; }

		[Inject]
		public OnGetSpecialOfferSignal OnGetSpecialOfferSignal { get; set; }

		[Inject]
		public ConfigModel ConfigModel { get; set; }

		[Inject]
		public OnCollectProgressiveBonusSignal OnCollectProgressiveBonusSignal { get; set; }

		/// <summary>
		/// Injected, but InitHandlers replaces it with the connecting GamestateService, so after
		/// connect all requests go through that instance.
		/// </summary>
		[Inject]
		public IMessageHandler messageHandler { get; set; }

		[Inject]
		public OnBuyGachaBoxSignal OnBuyGachaBox { get; set; }

		public void InitHandlers(GamestateService gamestateService)
		{
			messageHandler = gamestateService;
			this.messageHandler.AddMessageHandler(LogicMessage.LOAD_CONFIG, OnLoadConfig);
            this.messageHandler.AddMessageHandler(LogicMessage.LOAD_GAMESTATE, OnLoadGamestate);
            // Replies to table item purchases, currency purchases and table element changes all
            // arrive through OnLoadPlayerInfoSignal.
            this.messageHandler.AddMessageHandler(LogicMessage.BUY_TABLE_ITEM, OnLoadPlayerInfoSignal);
			// Replies to reward point claims arrive through OnBuyGachaBox.
			this.messageHandler.AddMessageHandler(LogicMessage.CLAIM_REWARD_POINTS, OnBuyGachaBox);
			this.messageHandler.AddMessageHandler(LogicMessage.BUY_CURRENCY, OnLoadPlayerInfoSignal);
			this.messageHandler.AddMessageHandler(LogicMessage.SET_ACTIVE_TABLE_ELEMENT, OnLoadPlayerInfoSignal);
			this.messageHandler.AddMessageHandler(LogicMessage.GAMESTATE_GAME_RESULTS, OnGamestateGameResultsSignal);
			this.messageHandler.AddMessageHandler(LogicMessage.GET_PLAYER_PROFILE, OnGetPlayerProfile);
			this.messageHandler.AddMessageHandler(LogicMessage.GET_CURRENT_GAMES_INFO, OnLoadGameInfoMessage);
			this.messageHandler.AddMessageHandler(LogicMessage.SUBSCRIBE_TO_TOURNAMENT, OnSubscribeToTournament);
			this.messageHandler.AddMessageHandler(LogicMessage.GET_FRIENDS_RANKINGS, OnFriendsTotalWinningsSignal);
			this.messageHandler.AddMessageHandler(LogicMessage.ONLINE_FRIENDS, OnFriendsOnlineSignal);
			this.messageHandler.AddMessageHandler(LogicMessage.ACHIEVEMENTS_GRANTED, OnAchievementsGrantedMessageSignal);
			this.messageHandler.AddMessageHandler(LogicMessage.CHANGE_LANGUAGE, OnChangeLanguageMessageSignal);
			this.messageHandler.AddMessageHandler(LogicMessage.GET_PROGRESSIVE_BONUS, OnGetProgressiveBonusSignal);
			this.messageHandler.AddMessageHandler(LogicMessage.BONUS_WARMUP_GRANTED, OnWarmupBonusGrantedSignal);
			this.messageHandler.AddMessageHandler(LogicMessage.COLLECT_PROGRESSIVE_BONUS, OnCollectProgressiveBonusSignal);
			this.messageHandler.AddMessageHandler(LogicMessage.GET_CRM_OFFERS, OnGetSpecialOfferSignal);
		}


        /// <summary>
        /// This and the other parameterless requests send string.Empty as their payload.
        /// </summary>
        public void LoadGamestate()
        {
            messageHandler.SendMessage(LogicMessage.LOAD_GAMESTATE, string.Empty);
        }

		public void LoadConfig()
		{
			JSON configMessage = new JSON();
			// ConfigModel holds AffiliateId as a string. int.Parse throws if it is null or not a
			// whole number, and then no message is sent.
			configMessage.AddField("affiliate_id", int.Parse(ConfigModel.AffiliateId));
			messageHandler.SendMessage(LogicMessage.LOAD_CONFIG, configMessage.Print());
		}

		public void StartSession()
		{
			messageHandler.SendMessage(LogicMessage.SESSION_STARTED, string.Empty);
		}

		/// <summary>
		/// Builds the same user_id request, under GET_PLAYER_PROFILE, as LoadPlayerProfile.
		/// </summary>
		public void LoadGameState(int playerID)
		{
			JSON gamestateLoadData = new JSON();
			gamestateLoadData.AddField("user_id", playerID);
			messageHandler.SendMessage(LogicMessage.GET_PLAYER_PROFILE, gamestateLoadData.Print());
		}

		public void LoadPlayerProfile(int playerID)
		{
			JSON playerProfilerRequest = new JSON();
			playerProfilerRequest.AddField("user_id", playerID);
			messageHandler.SendMessage(LogicMessage.GET_PLAYER_PROFILE, playerProfilerRequest.Print());

		}

        /// <summary>
        /// This overload sends nick, img_url, country and uid; the one-argument overload below
        /// sends only nick, under the same id.
        /// </summary>
        public void SetSocialInfo(string nick, string imgUrl, string country, string uid)
        {
            var msg = new JSON();
            msg.AddField("nick", nick);
            msg.AddField("img_url", imgUrl);
            msg.AddField("country", country);
			msg.AddField("uid", uid);
            messageHandler.SendMessage(LogicMessage.SET_SOCIAL_INFO, msg.Print());
        }

		public void SetSocialInfo(string nick)
		{
			var msg = new JSON();
			msg.AddField("nick", nick);
			messageHandler.SendMessage(LogicMessage.SET_SOCIAL_INFO, msg.Print());
		}

        public void SetSettings(bool musicEnabled, 
                                    bool soundEnabled,
                                    bool chatEnabled,
                                    bool autoReconnect)
        {
            var msg = new JSON();
            // Booleans are sent as 1 or 0. For example, sound on and music off gives sound_enabled
            // 1 and music_enabled 0.
            msg.AddField("sound_enabled", soundEnabled ? 1 : 0);
            msg.AddField("music_enabled", musicEnabled ? 1 : 0);
            msg.AddField("chat_enabled", chatEnabled ? 1 : 0);
            msg.AddField("auto_reconnect_enabled", autoReconnect ? 1 : 0);
            messageHandler.SendMessage(LogicMessage.CHANGE_SETTINGS, msg.Print());
        }

		public void SetPowerupSlots(PowerUpType slot0, PowerUpType slot1, PowerUpType slot2)
		{
			var msg = new JSON();
			// Each PowerUpType is sent as its underlying integer value, and the message is sent
			// under the CHANGE_SETTINGS id.
			msg.AddField("slot0", (int)slot0);
			msg.AddField("slot1", (int)slot1);
			msg.AddField("slot2", (int)slot2);
			messageHandler.SendMessage(LogicMessage.CHANGE_SETTINGS, msg.Print());
		}

		public void SubscribeToTournament(string nick, string imgUrl, string country, int configId, int tableId)
		{
			var msg = new JSON();
			msg.AddField("user_name", nick);
			msg.AddField("country", country);
			msg.AddField("config_id", configId);
			msg.AddField("table_id", tableId);
			msg.AddField("img_url", imgUrl);
			// tournament_type is always cup; configId and tableId are sent unchanged.
			msg.AddField("tournament_type", "cup");
			messageHandler.SendMessage(LogicMessage.SUBSCRIBE_TO_TOURNAMENT, msg.Print());
		}

        public void LoadGamesInfo()
        {
			messageHandler.SendMessage(LogicMessage.GET_CURRENT_GAMES_INFO, string.Empty);
        }

		public void GetFriendRankings()
		{
			this.messageHandler.SendMessage(LogicMessage.GET_FRIENDS_RANKINGS, string.Empty);
		}

		public void LoadDailyBonus()
		{
			messageHandler.SendMessage(LogicMessage.GET_PROGRESSIVE_BONUS, string.Empty);
		}

		public void CollectProgressiveBonus ()
		{
			this.messageHandler.SendMessage(LogicMessage.COLLECT_PROGRESSIVE_BONUS,string.Empty);
		}

		public void GetSpecialOffer(GetSpecialOfferData parameters)
		{
			// The payload is whatever GetSpecialOfferData.ToString returns, not a JSON object
			// built here.
			this.messageHandler.SendMessage(LogicMessage.GET_CRM_OFFERS, parameters.ToString());
		}

		public void ClaimSpecialOffer(int promotion_id)
		{
			var msg = new JSON();
			msg.AddField("promotion_id", promotion_id);
			this.messageHandler.SendMessage(LogicMessage.CLAIM_CRM_OFFER, msg.Print());
		}

		public void ClaimRewardPoints()
		{
			this.messageHandler.SendMessage(LogicMessage.CLAIM_REWARD_POINTS, string.Empty);
		}

		public void SendChangePowerUps ()
		{
			var msg = new JSON();
			// Reads slots 0 to 2 of ActivePowerupsModel, so at least three slots must exist. The
			// message id is given here as a literal string.
			msg.AddField("slot0", (int)PowerupSlotsModel.Slots[0].Value);
			msg.AddField("slot1", (int)PowerupSlotsModel.Slots[1].Value);
			msg.AddField("slot2", (int)PowerupSlotsModel.Slots[2].Value);
			messageHandler.SendMessage("change_powerupslots", msg.Print());
		}

		public void SetActiveTableElement(string itemId)
		{
			var msg = new JSON();
			msg.AddField("item", itemId);
			// itemId is sent in the item field, and the reply arrives through
			// OnLoadPlayerInfoSignal.
			messageHandler.SendMessage(LogicMessage.SET_ACTIVE_TABLE_ELEMENT, msg.Print());
		}
	}

}
