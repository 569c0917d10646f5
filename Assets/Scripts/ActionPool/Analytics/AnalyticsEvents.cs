/*
 * Builds and sends analytics events as JSON objects. Every public Send method first calls
 * PrepareBaseEvent, which creates a new object filled with player, device, platform, locale, app
 * and event-identity fields. The method then appends its own fields and passes the object to the
 * injected AnalyticsService. Values are read from the injected models and Unity's SystemInfo and
 * Application at the moment of each call, so the player ID, login type and app state reflect the
 * state when the event is sent. All injected models must be set before any Send method runs, since
 * PrepareBaseEvent reads them unconditionally.
 */
using System.Linq;
using Assets.Scripts.ActionPool.Analytics.Helper;
using Assets.Scripts.ActionPool.Gacha;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
		
namespace Assets.Scripts.ActionPool.Analytics
{
	public class AnalyticsEvents
	{
		//  Properties
		[Inject]
		public PlayerGamestateModel PlayerGamestateModel { get; set; }
		[Inject]
		public AppStateModel AppStateModel {get; set;}
		[Inject]
		public ApplicationModel ApplicationModel { get; set; }
		[Inject]
		public ConfigModel ConfigModel { get; set; }
		[Inject]
		public LoginModel LoginModel { get; set; }
		[Inject]
		public AnalyticsService AnalyticsService {get; set;}

		//  Private Methods
		private JSON PrepareBaseEvent(string eventName, string eventCategory)
		{
			// The OS string is split on spaces: the first word, lowercased, becomes OS_ID and the
			// remaining words rejoined with single spaces become OS_version. For example, "Android
			// OS 8.0.0" gives OS_ID "android" and OS_version "OS 8.0.0".
			var os = SystemInfo.operatingSystem.Split(' ');
			
			var baseEvent = new JSON();
			
			baseEvent.AddField ("Game_ID", ApplicationModel.GameID);
			// Players who are not logged in are reported with Player_ID 0 instead of reading the
			// social model's ID.
			baseEvent.AddField ("Player_ID", (LoginModel.IsLoggedIn.Value) ? PlayerGamestateModel.PlayerSocialModel.ID : 0);
			baseEvent.AddField ("Login_type", LoginModel.LoginType.Value.ToPrettyString());
			baseEvent.AddField ("Affiliate_ID", ConfigModel.AffiliateId);
			baseEvent.AddField ("Platform_ID", GetPlatform());
			baseEvent.AddField ("OS_ID", os.FirstOrDefault().ToLowerInvariant());
			baseEvent.AddField ("OS_version", string.Join(" ", os.Skip(1).ToArray()));
			baseEvent.AddField ("Device_category", SystemInfo.deviceType.ToString().ToLowerInvariant());
			baseEvent.AddField ("Device_version", SystemInfo.deviceModel.ToString().ToLowerInvariant());
			baseEvent.AddField ("Language_ID", ApplicationModel.Language);
			baseEvent.AddField ("Device_language_ID", Application.systemLanguage.ToString().ToLowerInvariant());
			baseEvent.AddField ("Device_ID", SystemInfo.deviceUniqueIdentifier);
			baseEvent.AddField ("App_version", CurrentBundleVersion.version.ToString().ToLowerInvariant());
			// The "zz" format gives the local offset in whole hours with a sign and two digits, so
			// a device at UTC+5:30 reports "UTC+05" and minutes are dropped.
			baseEvent.AddField ("Time_zone", "UTC" + string.Format("{0:zz}", System.DateTime.Now));
			baseEvent.AddField ("Appsflyer_ID", AppsFlyer.getAppsFlyerId());
			baseEvent.AddField ("Tests", string.Empty);
			// The event name and category come from the caller, and every per-event field a Send
			// method adds is appended after these base fields.
			baseEvent.AddField ("Event_name", eventName);
			baseEvent.AddField ("Event_category", eventCategory);

			// A player counts as new while UseCount is 0 or 1, giving New_user_info 1. From
			// UseCount 2 onward it is 0.
			int newUser = 1;
			if(PlayerGamestateModel.PlayerGameplayModel.UseCount > 1)
				newUser = 0;
			baseEvent.AddField("New_user_info", newUser);
					
			return baseEvent;
		}
		//-------------------------------------
		private string GetPlatform()
		{
			// Android, iPhone and the two web-player targets get fixed labels. Every other
			// platform falls back to its RuntimePlatform enum name, for example "WindowsPlayer".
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

		//  Public Methods
		public void SendPreloaderStartEvent()
		{
			// The preloader start and end events share a category and differ only in event name.
			// Neither adds any fields beyond the base set.
			var json = PrepareBaseEvent(AnalyticsEventHelper.NAME_PRELOADER_START, AnalyticsEventHelper.CATEGORY_PRELOADER);
			AnalyticsService.SendEvent(json);
		}
		//-------------------------------------
		public void SendPreloaderEndEvent()
		{
			var json = PrepareBaseEvent(AnalyticsEventHelper.NAME_PRELOADER_END, AnalyticsEventHelper.CATEGORY_PRELOADER);
			AnalyticsService.SendEvent(json);
		}
		//-------------------------------------
		public void SendShowLoginScreenEvent()
		{
			var json = PrepareBaseEvent(AnalyticsEventHelper.NAME_LOGIN_SCREEN, AnalyticsEventHelper.CATEGORY_GAME_START);
			AnalyticsService.SendEvent(json);
		}
		//-------------------------------------
		public void SendLogInEvent(string type, bool status)
		{
			var json = PrepareBaseEvent(AnalyticsEventHelper.NAME_LOG_IN, AnalyticsEventHelper.CATEGORY_GAME_START);
			json.AddField("Type", type);
			// Records the login attempt's result as a boolean next to the caller-supplied type
			// string.
			json.AddField("Succcess", status);
			AnalyticsService.SendEvent(json);
		}
		//-------------------------------------
		public void SendShowWelcomePageEvent(string screen)
		{
			var json = PrepareBaseEvent(AnalyticsEventHelper.NAME_WELCOME_PAGE, AnalyticsEventHelper.CATEGORY_GAME_START);
			json.AddField("Screen", screen);
			AnalyticsService.SendEvent(json);
		}
		//-------------------------------------
		public void SendShowMainLobbyScreenEvent(string avatar, string avatarFrame, string cue, string balls)
		{
			var json = PrepareBaseEvent(AnalyticsEventHelper.NAME_MAIN_LOBBY_SCREEN, AnalyticsEventHelper.CATEGORY_GAME_START);
			json.AddField("Avatar", avatar);
			json.AddField("Avatar_Frame", avatarFrame);
			json.AddField("Cue", cue);
			json.AddField("Balls", balls);
			AnalyticsService.SendEvent(json);
		}
		//-------------------------------------
		public void SendTableClickEvent(string table, int season, int choicesCount)
		{
			var json = PrepareBaseEvent(AnalyticsEventHelper.NAME_TABLE_CLICK, AnalyticsEventHelper.CATEGORY_GAME_START);
			json.AddField("Table", table);
			json.AddField("Season", season);
			json.AddField("Choices_Count", choicesCount);
			AnalyticsService.SendEvent(json);
		}
		//-------------------------------------
		public void SendMatchingStatusEvent(MatchingProgress matchingProgress)
		{
			var json = PrepareBaseEvent(AnalyticsEventHelper.NAME_MATCHING_STATUS, AnalyticsEventHelper.CATEGORY_GAME_START);
			// The matching progress enum is sent as its lowercased member name.
			json.AddField("Matching_progress", matchingProgress.ToString().ToLowerInvariant());
			AnalyticsService.SendEvent(json);
		}
		//-------------------------------------
		public void SendGameStartEvent(string table, int softCurrency, int energy, string power1, string power2, string power3, string gameplayId)
		{
			var json = PrepareBaseEvent(AnalyticsEventHelper.NAME_START_GAME, AnalyticsEventHelper.CATEGORY_GAME);
			json.AddField("Table", table);
			json.AddField("Soft_Currency", softCurrency);
			json.AddField("Energy", energy);
			json.AddField("Power1", power1);
			json.AddField("Power2", power2);
			json.AddField("Power3", power3);
			json.AddField("Gameplay_Id", gameplayId);
			AnalyticsService.SendEvent(json);
		}
		//-------------------------------------
		public void SendGameEndEvent(string table,  bool win, int currencyUsed, int suddenDeath, int expReward, int rpReward, string gameplayId)
		{
			// Both the start and end game events carry the caller's gameplayId under Gameplay_Id.
			var json = PrepareBaseEvent(AnalyticsEventHelper.NAME_END_GAME, AnalyticsEventHelper.CATEGORY_GAME);
			json.AddField("Table", table);
			json.AddField("Win", win);
			json.AddField("Currency_Used", currencyUsed);
			json.AddField("Sudden_Death", suddenDeath);
			json.AddField("Exp_Reward", expReward);
			json.AddField("Rp_Reward", rpReward);
			json.AddField("Gameplay_Id", gameplayId);
			AnalyticsService.SendEvent(json);
		}
		//-------------------------------------
		public void SendButtonClickedEvent(ButtonID buttonID)
		{
			var json = PrepareBaseEvent(AnalyticsEventHelper.NAME_BUTTON_CLICKED, AnalyticsEventHelper.CATEGORY_UI);
			json.AddField("Button_ID", buttonID.ToString().ToLowerInvariant());
			// App_state is the uppercased name of the FSM's current state, read when the click is
			// reported rather than passed in by the caller.
			json.AddField("App_state", AppStateModel.FSM.CurrentState.ToString().ToUpperInvariant());
			AnalyticsService.SendEvent(json);
		}
		//-------------------------------------
		public void SendShopOpenEvent(ShopButtonID buttonID, int softCurrency, int hardCurrency, int energy, int rewardPoints)
		{
			var json = PrepareBaseEvent(AnalyticsEventHelper.NAME_MARKET_OPEN, AnalyticsEventHelper.CATEGORY_SHOP);
			// Source is the lowercased shop button ID that opened the shop. The currency, energy
			// and reward balances are taken as given by the caller.
			json.AddField("Source", buttonID.ToString().ToLowerInvariant());
			json.AddField("App_state", AppStateModel.FSM.CurrentState.ToString().ToUpperInvariant());
			json.AddField("Soft_currency", softCurrency);
			json.AddField("Hard_currency", hardCurrency);
			json.AddField("Energy", energy);
			json.AddField("Reward_points", rewardPoints);
			AnalyticsService.SendEvent(json);
		}
		//-------------------------------------
		public void SendShopTabEvent(ShopTabID tabID)
		{
			var json = PrepareBaseEvent(AnalyticsEventHelper.NAME_MARKET_TAB, AnalyticsEventHelper.CATEGORY_SHOP);
			json.AddField("Tab", tabID.ToString().ToLowerInvariant());
			json.AddField("App_state", AppStateModel.FSM.CurrentState.ToString().ToUpperInvariant());
			AnalyticsService.SendEvent(json);
		}
		//-------------------------------------
		public void SendShopUseItemEvent(string item, string category)
		{
			var json = PrepareBaseEvent(AnalyticsEventHelper.NAME_USE_ITEM, AnalyticsEventHelper.CATEGORY_SHOP);
			// Calling ToString on a string returns the same string, so this only lowercases it. A
			// null item or category throws here before anything is sent.
			json.AddField("Item", item.ToString().ToLowerInvariant());
			json.AddField("Category", category.ToString().ToLowerInvariant());
			AnalyticsService.SendEvent(json);
		}
		//-------------------------------------
		public void SendShopBuyItemEvent(string item, string category, int price, string currancy, bool success)
		{
			var json = PrepareBaseEvent(AnalyticsEventHelper.NAME_BUY_ITEM, AnalyticsEventHelper.CATEGORY_SHOP);
			json.AddField("Item", item.ToString().ToLowerInvariant());
			json.AddField("Category", category.ToString().ToLowerInvariant());
			json.AddField("Price", price);
			json.AddField("Currency", currancy.ToString().ToLowerInvariant());
			json.AddField("Success", success);
			AnalyticsService.SendEvent(json);
		}
		//-------------------------------------
		public void SendShopBuyCurrencyByGoldItemEvent(string item, int price, bool success)
		{
			// Gold and real-money currency purchases share one event name and are told apart by
			// the Currency field, "gift_points" here and "real_money" in the other method.
			var json = PrepareBaseEvent(AnalyticsEventHelper.NAME_BUY_CURRENCY_ITEM, AnalyticsEventHelper.CATEGORY_SHOP);
			json.AddField("Item", item.ToString().ToLowerInvariant());
			json.AddField("Category", "currency");
			json.AddField("Price", price);
			json.AddField("Currency", "gift_points");
			json.AddField("Real_currency", string.Empty);
			json.AddField("Success", success);
			AnalyticsService.SendEvent(json);
		}
		//-------------------------------------
		public void SendShopBuyCurrencyByRealMoneyItemEvent(string item, float price, string realCurrency, bool success)
		{
			var json = PrepareBaseEvent(AnalyticsEventHelper.NAME_BUY_CURRENCY_ITEM, AnalyticsEventHelper.CATEGORY_SHOP);
			json.AddField("Item", item.ToString().ToLowerInvariant());
			json.AddField("Category", "currency");
			json.AddField("Price", price);
			json.AddField("Currency", "real_money");
			json.AddField("Real_currency", realCurrency.ToString().ToLowerInvariant());
			json.AddField("Success", success);
			AnalyticsService.SendEvent(json);
		}
		//-------------------------------------
		public void SendShopOpenCaseEvent(int boxId, int cost, int itemsAmount, System.Collections.Generic.List<GachaItem> items)
		{
			var json = PrepareBaseEvent(AnalyticsEventHelper.NAME_OPEN_CASE, AnalyticsEventHelper.CATEGORY_SHOP);
			// The Item field holds the box ID. Items_amount is sent as passed and is not derived
			// from the list's length.
			json.AddField("Item", boxId);
			json.AddField("Price", cost);
			json.AddField("Items_amount", itemsAmount);

			// Each opened item gets three numbered fields starting at 1. Two items produce Item_1,
			// Item_category_1, Item_value_1, Item_2, Item_category_2 and Item_value_2.
			int i = 1;
			foreach(var item in items)
			{
				json.AddField("Item_"+ i, item.id.ToString());
				json.AddField("Item_category_"+ i, item.type.ToString());
				json.AddField("Item_value_"+ i, item.quantity.ToString());
				i++;
			}

			AnalyticsService.SendEvent(json);
		}
		//-------------------------------------
		public void SendPowerUseEvent(string power, int price, string currancy, string table, int bankroll)
		{
			var json = PrepareBaseEvent(AnalyticsEventHelper.NAME_POWER_USE, AnalyticsEventHelper.CATEGORY_POWERS);
			// Unlike the shop events, the power events uppercase their string fields.
			json.AddField("Power", power.ToString().ToUpperInvariant());
			json.AddField("Price", price);
			json.AddField("Currency", currancy.ToString().ToUpperInvariant());
			json.AddField("Table", table.ToString().ToUpperInvariant());
			json.AddField("Bankroll", bankroll);
			AnalyticsService.SendEvent(json);
		}
		//-------------------------------------
		public void SendPowerOpenEvent(string power1, string power2, string power3, bool inGame)
		{
			var json = PrepareBaseEvent(AnalyticsEventHelper.NAME_POWER_OPEN, AnalyticsEventHelper.CATEGORY_POWERS);
			json.AddField("Power_1", power1.ToString().ToUpperInvariant());
			json.AddField("Power_2", power2.ToString().ToUpperInvariant());
			json.AddField("Power_3", power3.ToString().ToUpperInvariant());
			// Only the open event reports whether the powers panel was shown in game; the close
			// event omits In_game.
			json.AddField("In_game", inGame);
			json.AddField("App_state", AppStateModel.FSM.CurrentState.ToString().ToUpperInvariant());
			AnalyticsService.SendEvent(json);
		}
		//-------------------------------------
		public void SendPowerCloseEvent(string power1, string power2, string power3)
		{
			var json = PrepareBaseEvent(AnalyticsEventHelper.NAME_POWER_CLOSE, AnalyticsEventHelper.CATEGORY_POWERS);
			json.AddField("Power_1", power1.ToString().ToUpperInvariant());
			json.AddField("Power_2", power2.ToString().ToUpperInvariant());
			json.AddField("Power_3", power3.ToString().ToUpperInvariant());
			json.AddField("App_state", AppStateModel.FSM.CurrentState.ToString().ToUpperInvariant());
			AnalyticsService.SendEvent(json);
		}
	}
}
