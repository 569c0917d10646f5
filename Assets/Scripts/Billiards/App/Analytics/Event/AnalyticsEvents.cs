/*
 * Builds the JSON payloads for the game's analytics events, with one public Prepare method per
 * event type. Each method starts from prepareBaseEvent, which fills the shared fields about
 * player, device, platform and session. It reads them from the injected models and Unity's
 * SystemInfo, then adds event-specific fields and returns the object without sending it. Enum
 * arguments are written as lowercase strings through ToString().ToLowerInvariant(), so renaming an
 * enum member changes the reported value. The injected models must be set before any Prepare call,
 * since the base fields read them on every call.
 */
using System.Linq;
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Analytics.Event
{
    public class AnalyticsEvents
    {
        /// <summary>
        /// Injected models are read each time an event is prepared rather than cached, so every
        /// payload shows their state at the moment of the call.
        /// </summary>
        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public ApplicationModel ApplicationModel { get; set; }

        [Inject]
        public ConfigModel ConfigModel { get; set; }

        [Inject]
        public LoginModel LoginModel { get; set; }

        /// <summary>
        /// Creates the fields shared by all events, and callers add their own after it returns. The
        /// event name and category are AnalyticsEventHelper constants chosen by each caller, so the
        /// same pair can appear on several payloads.
        /// </summary>
        private JSON prepareBaseEvent(string eventName, string eventCategory)
        {
            var eventData = new JSON();
            eventData.AddField("Event_name", eventName);
            eventData.AddField("Event_category", eventCategory);
            // Player_ID is 0 while the player is not logged in, so events sent before login still
            // carry the field.
            eventData.AddField("Player_ID", LoginModel.IsLoggedIn.Value ? PlayerGamestateModel.PlayerSocialModel.ID : 0);
            eventData.AddField("Affiliate_ID", ConfigModel.AffiliateId);
            eventData.AddField("IP", Network.player.ipAddress);
            eventData.AddField("Platform_ID", GetPlatform());
            eventData.AddField("Device_category", SystemInfo.deviceType.ToString().ToLowerInvariant());
            eventData.AddField("Language_ID", ApplicationModel.Language);
            eventData.AddField("Game_ID", ApplicationModel.GameID);
            eventData.AddField("Login_type", LoginModel.LoginType.Value.ToPrettyString());
            eventData.AddField("Device_ID", SystemInfo.deviceUniqueIdentifier);

            // The OS string is split at spaces: the first word, lowercased, becomes OS_ID, and the
            // remaining words are rejoined with single spaces as OS_version. For example "Android
            // OS 6.0" gives OS_ID "android" and OS_version "OS 6.0". Split always returns at least
            // one element, so an empty string yields an empty OS_ID and an empty OS_version rather
            // than a null.
            var osInfo = SystemInfo.operatingSystem.Split(' ');
            eventData.AddField("OS_ID", osInfo.FirstOrDefault().ToLowerInvariant());
            eventData.AddField("OS_version", string.Join(" ", osInfo.Skip(1).ToArray()));
            return eventData;
        }

        /// <summary>
        /// Maps the runtime platform to the Platform_ID label: both web player targets become
        /// "Web", and any unlisted platform is sent as its enum name unchanged, for example
        /// "WindowsEditor".
        /// </summary>
        private string GetPlatform()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    return "Android";
                case RuntimePlatform.IPhonePlayer:
                    return "IOS";
                case RuntimePlatform.OSXWebPlayer:
                case RuntimePlatform.WindowsWebPlayer:
                    return "Web";
                default:

                    return Application.platform.ToString();
            }
        }

        /// <summary>
        /// All four counts come from the caller rather than from the injected models.
        /// </summary>
        public JSON PrepareLevelUpEvent(int levelReached, int gamesPlayed, int GCWon, int GamesWon)
        {
            var eventData = prepareBaseEvent(AnalyticsEventHelper.NAME_LEVEL_UP, AnalyticsEventHelper.CATEGORY_PLAYER_INFO);
            eventData.AddField("Level_reached", levelReached);
            eventData.AddField("Games_played", gamesPlayed);
            eventData.AddField("GC_won", GCWon);
            eventData.AddField("Games_won", GamesWon);
            return eventData;
        }

        public JSON PrepareAchievementUnlockedEvent(string achievementId)
        {
            var eventData = prepareBaseEvent(AnalyticsEventHelper.NAME_ACHIEVEMENT_UNLOCKED, AnalyticsEventHelper.CATEGORY_PLAYER_INFO);
            eventData.AddField("Achievement_id", achievementId);
            return eventData;
        }

        /// <summary>
        /// Wraps one statistic in a nested object keyed by the model's ToString() result, so the
        /// Level field of player_entered is an object rather than a plain number.
        /// </summary>
        private JSON PreparePlayerLevels(GameStatisticsModel GameStatisticsModel)
        {
            var JSONObj = new JSON();
            JSONObj.AddField(GameStatisticsModel.ToString(), GameStatisticsModel.Level);
            return JSONObj;
        }

        /// <summary>
        /// Same shape as PreparePlayerLevels, carrying Xp under the same key.
        /// </summary>
        private JSON PreparePlayerXp(GameStatisticsModel GameStatisticsModel)
        {
            var JSONObj = new JSON();
            JSONObj.AddField(GameStatisticsModel.ToString(), GameStatisticsModel.Xp);
            return JSONObj;
        }

        /// <summary>
        /// Currency and statistics are read from the model passed in, not from the injected
        /// PlayerGamestateModel property.
        /// </summary>
        public JSON PreparePlayerEnteredEvent(PlayerGamestateModel playerGamestateModel)
        {
            var eventData = prepareBaseEvent(AnalyticsEventHelper.NAME_PLAYERD_ENTERED, AnalyticsEventHelper.CATEGORY_PLAYER_INFO);
            eventData.AddField("GC_state", (int)(long)playerGamestateModel.PlayerInventoryModel.InGameCurrency.Gamechips);
            eventData.AddField("GP_state", (int)(long)playerGamestateModel.PlayerInventoryModel.InGameCurrency.Gold);
            eventData.AddField("Level", PreparePlayerLevels(playerGamestateModel.GameStatisticsModel));
            eventData.AddField("XP", PreparePlayerXp(playerGamestateModel.GameStatisticsModel));
            eventData.AddField("Device_model", SystemInfo.deviceModel);
            eventData.AddField("Device_runs", ApplicationModel.DeviceRuns);
            return eventData;
        }

        /// <summary>
        /// Screen size in pixels, read at the moment of the call.
        /// </summary>
        public JSON PrepareDebugInfoEvent()
        {
            var eventData = prepareBaseEvent(AnalyticsEventHelper.NAME_DEBUG_INFO, AnalyticsEventHelper.CATEGORY_DEBUG);
            eventData.AddField("Resolution_width", Screen.width);
            eventData.AddField("Resolution_height", Screen.height);
            return eventData;
        }

        /// <summary>
        /// Carries only the base fields; the event name alone marks the reconnection.
        /// </summary>
        public JSON PrepareReconnectionEvent()
        {
            var eventData = prepareBaseEvent(AnalyticsEventHelper.NAME_RECONNECTION, AnalyticsEventHelper.CATEGORY_DEBUG);
            return eventData;
        }

        /// <summary>
        /// Game_stage comes from the app state machine at call time. PLAYING_GAME reports
        /// "started", GAME_RESULTS reports "ended" plus Game_result, and any other state omits both
        /// fields. gameResult and its player and opponent results are read further down in every
        /// state, so they must be non-null even when the game has only just started.
        /// </summary>
        public JSON PrepareGameStatusEvent(GameResultsModel gameResult, int stake, int GCstate, MatchTypes matchType, string activeCue)
        {
            var eventData = prepareBaseEvent(AnalyticsEventHelper.NAME_GAME_STATUS, AnalyticsEventHelper.CATEGORY_GAMEPLAY);

            if (AppStateModel.FSM.CurrentState == AppStates.PLAYING_GAME)
            {
                eventData.AddField("Game_stage", GameStages.Started.ToString().ToLowerInvariant());
            }
            else if (AppStateModel.FSM.CurrentState == AppStates.GAME_RESULTS)
            {
                eventData.AddField("Game_stage", GameStages.Ended.ToString().ToLowerInvariant());
                eventData.AddField("Game_result", gameResult.PlayerResultsModel.IsWinner ? GameResults.Won.ToString().ToLowerInvariant() : GameResults.Lost.ToString().ToLowerInvariant());
            }

            eventData.AddField("Stake", stake);
            eventData.AddField("Match_type", matchType.ToString().ToLowerInvariant());
            eventData.AddField("GC_state", GCstate);
            eventData.AddField("Cue_used", activeCue);

            // Win_type is added only for a win. Surrender is checked before disconnect, so an
            // opponent flagged as both counts as "surrender".
            if (gameResult.PlayerResultsModel.IsWinner)
            {
                if (gameResult.OpponentResultsModel.PlayerConceded)
                {
                    eventData.AddField("Win_type", "surrender");
                }
                else if (gameResult.OpponentResultsModel.PlayerDisconnect)
                {
                    eventData.AddField("Win_type", "disconnect");
                }
                else
                {
                    eventData.AddField("Win_type", "regular");
                }
            }
            
            return eventData;
        }

        /// <summary>
        /// The level arguments are written only on Success; for any other progress value they are
        /// ignored, so their 0 defaults never reach the payload.
        /// </summary>
        public JSON PrepareMatchingStatus(MatchingProgress matchingProgress, int playerLevel = 0, int opponentLevel = 0)
        {
            var eventData = prepareBaseEvent(AnalyticsEventHelper.NAME_MATCHING_STATUS, AnalyticsEventHelper.CATEGORY_GAMEPLAY);
            eventData.AddField("Matching_progress", matchingProgress.ToString().ToLowerInvariant());
            if (matchingProgress == MatchingProgress.Success)
            {
                eventData.AddField("Player_level", playerLevel);
                eventData.AddField("Opponent_level", opponentLevel);
            }
            return eventData;
        }

        public JSON PrepareTutorialStatusEvent(TutorialStatus tutorialStatus, int tutorialStep = 0, TutorialStartType startType = TutorialStartType.First_Session)
        {
            var eventData = prepareBaseEvent(AnalyticsEventHelper.NAME_TUTORIAL_STATUS, AnalyticsEventHelper.CATEGORY_GAMEPLAY);
            eventData.AddField("Tutorial_progress", tutorialStatus.ToString().ToLowerInvariant());
            // The step number is sent only for Progress and the start type only for Started; other
            // statuses carry neither field.
            if (tutorialStatus == TutorialStatus.Progress)
            {
                eventData.AddField("Tutorial_step", tutorialStep);
            }
            else if (tutorialStatus == TutorialStatus.Started)
            {
                eventData.AddField("Start_type", startType.ToString().ToLowerInvariant());
            }
            return eventData;
        }

        /// <summary>
        /// Eliminated adds Round_reached. Won adds Round_reached, and GC_won only when roundReached
        /// is 2. So Won with round 2 and GCWon 500 sends both fields, and Won with round 1 sends no
        /// GC_won. Any other progress value sends only the progress and the stake.
        /// </summary>
        public JSON PrepareTournamentStatusEvent(TournamentProgress tournamentProgress, int stake, int roundReached = 0, int GCWon = 0)
        {
            var eventData = prepareBaseEvent(AnalyticsEventHelper.NAME_TOURNAMENT_STATUS, AnalyticsEventHelper.CATEGORY_GAMEPLAY);
            eventData.AddField("Tournament_progress", tournamentProgress.ToString().ToLowerInvariant());
            eventData.AddField("Stake", stake);

            if (tournamentProgress == TournamentProgress.Eliminated)
            {
                eventData.AddField("Round_reached", roundReached);
            }
            else if (tournamentProgress == TournamentProgress.Won)
            {
                if (roundReached == 2)
                {
                    eventData.AddField("GC_won", GCWon);
                }
                eventData.AddField("Round_reached", roundReached);
            }
            return eventData;
        }

        /// <summary>
        /// Button_ID is included only for Ongoing; any other status drops the ButtonID argument.
        /// </summary>
        public JSON PrepareTrainingStatusEvent(TrainingStatuses trainingStatus, string ButtonID = "")
        {
            var eventData = prepareBaseEvent(AnalyticsEventHelper.NAME_TRAINING_STATUS, AnalyticsEventHelper.CATEGORY_ACTIVITY);
            eventData.AddField("Training_status", trainingStatus.ToString().ToLowerInvariant());
            if (trainingStatus == TrainingStatuses.Ongoing)
            {
                eventData.AddField("Button_ID", ButtonID);
            }
            return eventData;
        }

        public JSON PreparePurchaseAttemptEvent(PurchasePlaces purchasePlace, PurchasedItems purchasedItem, int amountPurchased, string itemID)
        {
            var eventData = prepareBaseEvent(AnalyticsEventHelper.NAME_PURCHASE_ATTEMPT, AnalyticsEventHelper.CATEGORY_MONETISATION);
            eventData.AddField("Purchased_item", purchasedItem.ToString().ToLowerInvariant());
            eventData.AddField("Amount_purchased", amountPurchased);
            eventData.AddField("Item_ID", itemID);
            eventData.AddField("Purchase_place", purchasePlace.ToString().ToLowerInvariant());

            return eventData;
        }

        /// <summary>
        /// Unlike the attempt event, purchasePlace arrives as a string, and ToLowerInvariant keeps
        /// it in the same lowercase form. A null place throws at that call.
        /// </summary>
        public JSON PreparePurchaseSuccessEvent(string purchasePlace, PurchasedItems purchasedItem, int amountPurchased, string itemID, string currencyUsed, int currencySpend)
        {
            var eventData = prepareBaseEvent(AnalyticsEventHelper.NAME_PURCHASE_SUCCESS, AnalyticsEventHelper.CATEGORY_MONETISATION);
            eventData.AddField("Purchased_item", purchasedItem.ToString().ToLowerInvariant());
            eventData.AddField("Amount_purchased", amountPurchased);
            eventData.AddField("Item_ID", itemID);
            eventData.AddField("Currency_used", currencyUsed);
            eventData.AddField("Currency_spent", currencySpend);
            eventData.AddField("Purchase_place", purchasePlace.ToLowerInvariant());
            
            return eventData;
        }

        /// <summary>
        /// Gold amounts are reported as GP_collected; every other currency type falls into
        /// GC_collected.
        /// </summary>
        public JSON PrepareBonusStatusEvent(BonusTypes bonusType, CurrencyTypes currencyType, int collectedAmount)
        {
            var eventData = prepareBaseEvent(AnalyticsEventHelper.NAME_BONUS_STATUS, AnalyticsEventHelper.CATEGORY_BONUS);
            eventData.AddField("Bonus_type", bonusType.ToString().ToLowerInvariant());

            if (currencyType == CurrencyTypes.Gold)
            {
                eventData.AddField("GP_collected", collectedAmount);
            }
            else
            {
                eventData.AddField("GC_collected", collectedAmount);
            }
            
            return eventData;
        }

        public JSON PrepareSessionFunnelStepEvent(FunnelSteps stepName)
        {
            var eventData = prepareBaseEvent(AnalyticsEventHelper.NAME_SESSION_FUNNEL_STEP, AnalyticsEventHelper.CATEGORY_FUNNEL);
            eventData.AddField("Step_name", stepName.ToString().ToLowerInvariant());
            return eventData;
        }

        public JSON PrepareLoginStatus(LoginStatuses loginStatus)
        {
            var eventData = prepareBaseEvent(AnalyticsEventHelper.NAME_LOGIN_STATUS, AnalyticsEventHelper.CATEGORY_MOBILE_ONLY);
            eventData.AddField("Login_status", loginStatus.ToString().ToLowerInvariant());
            return eventData;
        }

        public JSON PrepareAppUpdateStatus(UpdateStatus updateStatus, string updateVersion, string currentVersion)
        {
            var eventData = prepareBaseEvent(AnalyticsEventHelper.NAME_UPDATE_STATUS, AnalyticsEventHelper.CATEGORY_MOBILE_ONLY);
            eventData.AddField("Update_status", updateStatus.ToString().ToLowerInvariant());
            eventData.AddField("Update_version", updateVersion);
            eventData.AddField("Current_version", currentVersion);
            return eventData;
        }

        /// <summary>
        /// Tooltip_status is always "displayed", so this builder reports only the display of a
        /// tooltip.
        /// </summary>
        public JSON PrepareTooltipStatusEvent(TooltipID tooltipID)
        {
            var eventData = prepareBaseEvent(AnalyticsEventHelper.NAME_TOOLTIP_STATUS, AnalyticsEventHelper.CATEGORY_UI);
            eventData.AddField("Tooltip_status", "displayed");
            eventData.AddField("Tooltip_ID", tooltipID.ToString().ToLowerInvariant());

            return eventData;
        }

        /// <summary>
        /// App_state is the state machine's current state in uppercase, unlike the lowercased enum
        /// fields elsewhere.
        /// </summary>
        public JSON PrepareButtonClickedEvent(ButtonID buttonID)
        {
            var eventData = prepareBaseEvent(AnalyticsEventHelper.NAME_BUTTON_CLICKED, AnalyticsEventHelper.CATEGORY_UI);
            eventData.AddField("Button_ID", buttonID.ToString().ToLowerInvariant());
            eventData.AddField("App_state", AppStateModel.FSM.CurrentState.ToString().ToUpperInvariant());
            return eventData;
        }

        /// <summary>
        /// Traffic_source is fixed; both id strings are forwarded unchanged.
        /// </summary>
        public JSON PrepareOpenedFromNotificationEvent(string notificationId, string ids)
        {
            var eventData = prepareBaseEvent(AnalyticsEventHelper.NAME_TRAFFIC_SOURCE, AnalyticsEventHelper.CATEGORY_PLAYER_INFO);
            eventData.AddField("Traffic_source", "push_notification");
            eventData.AddField("Notification_ID", notificationId);
            eventData.AddField("Push_IDS", ids);
            return eventData;
        }

        /// <summary>
        /// Reuses the bonus_status event name with a fixed "scratch" bonus type, and stores the
        /// long coin amount as a float.
        /// </summary>
        public JSON PrepareScratchcardAwardedEvent(long coins)
        {
            var eventData = prepareBaseEvent(AnalyticsEventHelper.NAME_BONUS_STATUS, AnalyticsEventHelper.CATEGORY_BONUS);
            eventData.AddField("Bonus_type", "scratch");
            eventData.AddField("GC_collected", (float)coins);
            return eventData;
        }

        public JSON PrepareDailyBonusCollectedEvent(int weekNumber, int dayNumber, System.Collections.Generic.List<IDailyBonusReward> rewards)
        {
            JSON eventData = prepareBaseEvent(AnalyticsEventHelper.NAME_BONUS_STATUS, AnalyticsEventHelper.CATEGORY_BONUS);
            eventData.AddField("Bonus_type", "daily_bonus");
            // Week 2 day 5 becomes "w2d5".
            eventData.AddField("Daily_bonus_day", string.Format("w{0}d{1}", weekNumber, dayNumber));
            
            var coins = 0L;
            var goods = new System.Collections.Generic.List<string>();

            // Coin rewards are summed and scratch rewards are listed by quantity; any other reward
            // item is skipped. Rewards of 100 coins, 50 coins and 2 scratches give GC_collected
            // 150 and Goods_collected "2 scratch".
            foreach (var reward in rewards)
            {
                if (reward.Item == DailyBonusRewardItemType.COINS)
                {
                    coins += reward.Quantity;
                }
                
                if (reward.Item == DailyBonusRewardItemType.SCRATCHES)
                {
                    goods.Add(string.Format("{0} scratch", reward.Quantity));
                }
            }
            
            // Each total is added only when non-empty, so a day with only scratches sends no
            // GC_collected field.
            if (coins > 0)
            {
                eventData.AddField("GC_collected", (float)coins);
            }
            
            if (goods != null && goods.Count > 0)
            {
                eventData.AddField("Goods_collected", string.Join(", ", goods.ToArray()));
            }
            
            return eventData;
        }

        public JSON PrepareSpecialOfferWindow(int promotionId, string actionType, string windowType)
        {
            JSON eventData = prepareBaseEvent(AnalyticsEventHelper.NAME_SPECIAL_OFFER_WINDOW, AnalyticsEventHelper.CATEGORY_MONETISATION);
            eventData.AddField("Promotion_ID", promotionId);
            eventData.AddField("Action_type", actionType);
            eventData.AddField("Window_type", windowType);
            return eventData;
        }

        /// <summary>
        /// The tests string goes out as one field, in whatever format the caller built it.
        /// </summary>
        public JSON PrepareABTestGroups(string tests)
        {
            JSON eventData = prepareBaseEvent(AnalyticsEventHelper.NAME_AB_TEST_GROUPS, AnalyticsEventHelper.CATEGORY_PLAYER_INFO);
            eventData.AddField("AB_test_data", tests);
            return eventData;
        }

        public JSON PrepareMainLobbySelection(string card)
        {
            JSON eventData = prepareBaseEvent(AnalyticsEventHelper.NAME_MAIL_LOBBY_SELECTION, AnalyticsEventHelper.CATEGORY_UI);
            eventData.AddField("Selected_card", card);
            return eventData;
        }
    }
}
