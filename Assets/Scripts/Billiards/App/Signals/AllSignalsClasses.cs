/*
 * Declares the signals that parts of the app use to talk to each other, plus three small value
 * objects that bundle several values into one signal argument. Each signal class is an empty
 * subclass of a strange Signal, so its generic arguments alone set what Dispatch takes and
 * listeners receive. Since none of them adds members, each exists only as a distinct type. That
 * lets the injector hand out a separate instance per type, so two signals with the same payload
 * never share listeners. Server replies, parsed JSON, purchase data and connection events all pass
 * through these types.
 */
using Assets.Scripts.ActionPool.Analytics.Helper;
using Assets.Scripts.Billiards.App.Analytics.Helper;
using MatchTypes = Assets.Scripts.ActionPool.Analytics.Helper.MatchTypes;
using PurchasePlaces = Assets.Scripts.Billiards.App.Analytics.Helper.PurchasePlaces;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.Modules.Lobby.ErrorWindow;
using Assets.Scripts.Billiards.Modules.Lobby.Matching;
using Assets.Scripts.Billiards.Modules.Shop;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Data;
using Gamedesire.SGS.Events;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Signals
{
	using strange.extensions.context.api;
	
	/// <summary>
	/// Carries the parameters for one bonus-collect animation. Only collectButtonPosition can be
	/// changed after construction.
	/// </summary>
	public class BonusAnimationSignalVO
	{
		/// <summary>
		/// The only writable field. Because the VO is a class, every listener gets the same object,
		/// so a change made by one listener is seen by those called after it.
		/// </summary>
		public Vector2 collectButtonPosition;
		public readonly int bonusItemsCount;
		public readonly float animationTime;
		public readonly bool fakeCounterAnimation;
		public readonly int initialCounterValue;

		/// <summary>
		/// The last two parameters default to false and 0. A caller passing only position, count
		/// and time gets no fake counter, and a counter that starts at zero.
		/// </summary>
		public BonusAnimationSignalVO(Vector2 collectButtonPosition, int bonusItemsCount, float animationTime, bool fakeCounterAnimation = false, int initialCounterValue = 0)
		{
			this.collectButtonPosition = collectButtonPosition;
			this.bonusItemsCount = bonusItemsCount;
			this.animationTime = animationTime;
			this.fakeCounterAnimation = fakeCounterAnimation;
			this.initialCounterValue = initialCounterValue;
		}
	}
	
	#region Lobby Matchmaking 
	
		/// <summary>
		/// The matchmaking outcome signals. Only the success signal carries data.
		/// </summary>
		public class FindGameSuccessSignal : Signal<FindGameSuccessData>
		{
		}
	
		/// <summary>
		/// Carries no data. A listener learns only that the search is still running, not how long
		/// it has run or why.
		/// </summary>
		public class FindGameSearchingSignal : Signal
		{
		}
	
		public class FindGameFailSignal : Signal
		{
		}
	
	#endregion

	/// <summary>
	/// The success and failure signals both carry the LoginTypes value, so one listener can tell
	/// which login method the guest conversion was attempted with.
	/// </summary>
	public class SucceedConvertGuestSignal : Signal<LoginTypes>
	{
		
	}
	
	public class FailConvertGuestSignal : Signal<LoginTypes>
	{
		
	}
	
	#region Messages
	
	/// <summary>
	/// The On...MessageSignal types carry the raw server reply as a JSON string. Listeners parse it
	/// themselves.
	/// </summary>
	public class OnLoadConfigMessageSignal : Signal<string>
	{
		
	}
	public class OnLoadGamestateMessageSignal : Signal<string>
	{
		
	}
	
	public class OnLoadPlayerInfoSignal : Signal<string>
	{
		
	}
	
	public class OnGetPlayerProfileSignal : Signal<string>
	{
		
	}
	
	public class OnFindGameMessageSignal : Signal<string>
	{
		
	}
	
	public class OnGameCanceledMessageSignal : Signal<string>
	{
		
	}
	
	/// <summary>
	/// Dispatched with the raw "buy_item" reply registered by VirtualPaymentService.
	/// </summary>
	public class OnBuyItemMessageSignal : Signal<string>
	{
		
	}

	public class OnBuyCurrencyMessageSignal : Signal<string>
	{
		
	}

	public class OnBuyTableItemMessageSignal : Signal<string>
	{
		
	}

	public class OnScratchCardsPurchasedMessageSignal : Signal<string>
	{
		
	}
	
	/// <summary>
	/// Bound to the "buy_gatcha_box" reply.
	/// </summary>
	public class OnBuyGachaBoxSignal : Signal<string>
	{
		
	}
	
	/// <summary>
	/// Same payload as GoldPurchasedSignal further down, but a separate type. Dispatching one never
	/// calls the listeners of the other.
	/// </summary>
	public class OnGoldPurchasedMessageSignal : Signal<string>
	{
		
	}
	
	public class OnGamechipsPurchasedMessageSignal : Signal<string>
	{
		
	}
	
	public class OnGameEndedSignal : Signal<string>
	{
		
	}
	
	public class OnGamestateGameResultsSignal : Signal<string>
	{}

	public class OnSetSocialInfoMessageSignal : Signal<string>
	{
		
	}
	
	/// <summary>
	/// Unlike the message signals, this signal and the other Parse... signals carry JSON that has
	/// already been parsed.
	/// </summary>
	public class ParseSocialFriendsSignal : Signal<JSON>
	{
		
	}
	
	public class OnOnlineFriendsSignal : Signal<string>
	{
		
	}
	
	public class OnFriendsTotalWinnigsSignal : Signal<string>
	{
		
	}
	
	
	public class OnLoadGamesInfoMessageSignal : Signal<string>
	{
		
	}

	public class OnInviteOponentMessageSignal : Signal<string>
	{
		
	}

	public class OnSubscribeToTournamentSignal : Signal<string>
	{
		
	}

	public class OnGetRankingsSignal : Signal<string>
	{
		
	}

	public class OnCancelInviteMessageSignal : Signal<string>
	{
		
	}

	public class OnAcceptInviteMessageSignal : Signal<string>
	{
		
	}

	public class OnChallengeMessageSignal : Signal<string>
	{
		
	}

	#region Bonus
	public class BonusCoinsClaimResponseSignal : Signal<string>
	{
		
	}
	
	public class WarmupBonusCollectedSignal : Signal<string>
	{
		
	}
	
	public class GetRetentionBonusSignal : Signal<string>
	{
		
	}
	
	public class OnAchievementsGrantedMessageSignal : Signal<string>
	{
		
	}

	public class OnChangeLanguageMessageSignal : Signal<string>
	{
		
	}
	
	public class OnWarmupBonusGrantedSignal : Signal<string>
	{
		
	}


	public class OnGetScratchSignal : Signal<string>
	{
	}
	
	public class OnScratchcardAwardedResponseSignal : Signal<string>
	{
	}
	
	public class OnScratchcardChargedResponseSignal : Signal<string>
	{
		
	}

	#endregion

	#region Progressive Bonus

	public class OnGetProgressiveBonusSignal : Signal<string>
	{
		
	}
	
	/// <summary>
	/// Takes no arguments, while OnCollectProgressiveBonusSignal below carries a string. Listeners
	/// must be added to the matching type or they will not fit the Dispatch signature.
	/// </summary>
	public class CollectProgressiveBonusSignal : Signal
	{
		
	}

	public class LoadDailyBonusSignal : Signal
	{
		
	}
	
	public class OnCollectProgressiveBonusSignal : Signal<string>
	{
		
	}
	
	#endregion

	#region Special Offer

	public class GetSpecialOfferSignal : Signal
	{
		
	}
	
	public class OnGetSpecialOfferSignal : Signal<string>
	{
		
	}
	
	/// <summary>
	/// Pairs a GameObject with the offer data. The Prepare... signals below instead pair the offer
	/// data with a Texture2D.
	/// </summary>
	public class ShowSpecialOfferWindowSignal : Signal<GameObject,SpecialOfferData>
	{
		
	}
	
	public class PrepareGoToSpecialOfferSignal : Signal<SpecialOfferData,Texture2D>
	{
		
	}

	public class PrepareBuyItemSpecialOfferSignal : Signal<SpecialOfferData,Texture2D>
	{
		
	}

	public class PrepareAddItemSpecialOfferSignal : Signal<SpecialOfferData,Texture2D>
	{
		
	}
	
	public class PrepareOpenUrlSpecialOfferSignal : Signal<SpecialOfferData,Texture2D>
	{
		
	}

	public class PrepareDisplayMessageSpecialOfferSignal : Signal<SpecialOfferData,Texture2D>
	{
		
	}

	public class BuyGachaBoxCompleteSignal : Signal
	{
		
	}

	/// <summary>
	/// The only Prepare... signal without a Texture2D argument, so its listeners take just the
	/// offer data.
	/// </summary>
	public class PrepareShowAdsSpecialOfferSignal : Signal<SpecialOfferData>
	{
		
	}
	
	#endregion

	#endregion

	#region ScreenNavigation
	
		/// <summary>
		/// Holds what is needed to rejoin a table. All fields are fixed at construction.
		/// </summary>
		public class ReconnectToTableVO
		{
			public readonly string locationId;
			public readonly string avatarFrame;
			public readonly int opponentId;
			public readonly int tableID;
			public readonly MatchTypes matchType;
		
			/// <summary>
			/// Arguments go in the order locationId, avatarFrame, opponentId, tableID, matchType.
			/// opponentId and tableID are both int, so swapping them still compiles and gives a
			/// wrong reconnect target.
			/// </summary>
			public ReconnectToTableVO(string locationId, string avatarFrame, int opponentId, int tableID, MatchTypes matchType)
			{
				this.locationId = locationId;
				this.opponentId = opponentId;
				this.tableID = tableID;
				this.matchType = matchType;
				this.avatarFrame = avatarFrame;
			}
		}

	#endregion

	#region Game
	
	/// <summary>
	/// Takes an int followed by a string. Listeners must declare the parameters in that order.
	/// </summary>
	public class DisplayChatMessage : Signal<int,string>
	{
	}
	
	public class RootStartSignal : Signal
	{
		
	}

	public class ShowShopSignal : Signal
	{
	}

	public class ShopClosedSignal : Signal
	{
	}
	
	public class ShopStateChangedSignal : Signal<ShopType>
	{
		
	}

	public class CloseShopSignal : Signal
	{
	}

	public class ShopActivatedSignal : Signal
	{
	}

	/// <summary>
	/// Carries an already parsed JSON value, while GameStateResultSignal below carries a plain
	/// string.
	/// </summary>
	public class GameConfigResultSignal : Signal<JSON>
	{
	}

	public class GameStateResultSignal : Signal<string>
	{
	}

	/// <summary>
	/// Carries an item id and the shop place the purchase started from, matching the BuyItem
	/// parameters.
	/// </summary>
	public class ConfirmBuyInGameItemSignal : Signal<string, PurchasePlaces>
	{
	};
	public class ParsePlayerInfoSignal : Signal<JSON>
	{
	}
	/// <summary>
	/// Same string payload as OnScratchCardsPurchasedMessageSignal, kept as a separate type so each
	/// has its own listener set.
	/// </summary>
	public class ScratchCardsPurchasedSignal : Signal<string>
	{
	}
	public class ParsePlayerProfileSignal : Signal<JSON>
	{
	}

	/// <summary>
	/// Pairs the shop item with the place the purchase started, the same place type that
	/// ConfirmBuyInGameItemSignal carries.
	/// </summary>
	public class StartPaymentSignal : Signal<ShopItemBaseVO, PurchasePlaces>
	{
	}

	/// <summary>
	/// The currency counts are long so that large balances cannot overflow int.
	/// </summary>
	public class GamechipsCountChangedSignal : Signal<long>
	{
	}

	public class GoldCountChangedSignal : Signal<long>
	{
	}

	public class ScratchCardsCountChangedSignal : Signal<long>
	{
	}

	public class PlayerInfoUpdatedSignal : Signal
	{
	}

	public class GoldPurchasedSignal : Signal<string>
	{
	}

	public class GamechipsPurchasedSignal : Signal<string>
	{
	}
	#endregion

	#region Services
	
	/// <summary>
	/// All SGS connection signals carry the originating service plus the library's status
	/// arguments. Listeners check the service's Identity to filter.
	/// </summary>
	public class SGSConnectedSignal : Signal<SgsService, ConnectionStatusArgs>
	{
	}

	/// <summary>
	/// SgsService injects and dispatches this type by this exact name from HandleOnDisconnect.
	/// Renaming it means changing that property as well.
	/// </summary>
	public class SGSDisonnectedSignal : Signal<SgsService, ConnectionStatusArgs>
	{

	}

	public class SGSReconnectionBeginSignal : Signal<SgsService, ConnectionStatusArgs>
	{
	}

	public class SGSReconnectionSuccessSignal : Signal<SgsService, ConnectionStatusArgs>
	{
	}

	public class SGSReconnectionTimeoutSignal : Signal<SgsService, ConnectionStatusArgs>
	{
	}
	
	/// <summary>
	/// Per-connection issue signals let each service report its own ErrorTypes separately.
	/// </summary>
	public class PlayerServiceConnectionIssueSignal : Signal<ErrorTypes>
	{
	}

	public class TableConnectionIssueSignal : Signal<ErrorTypes>
	{
	}

	public class CupConnectionIssueSignal : Signal<ErrorTypes>
	{
	}

	/// <summary>
	/// Both logout signals carry no data. Listeners cannot learn who asked for the logout or why it
	/// ended.
	/// </summary>
	public class LogoutRequestedSignal : Signal
	{
	}

	public class LoggedOutFromSgsSignal : Signal
	{
	}

	#endregion

	#region Lobby
	
	public class DisableMultitouchSignal : Signal
	{
		
	}
	
	public class EnableMultitouchSignal : Signal
	{
		
	}
	
	public class ProfileContentChange : Signal
	{
		
	}

	public class LoadingStartedSignal : Signal
	{
		
	}
	
	public class LoadingFinishedSignal : Signal
	{
		
	}

	public class ShopItemsParsedSignal : Signal
	{
	}

	public class GamesInfoResultSignal : Signal<string>
	{
	}

	#endregion
	
	/// <summary>
	/// A separate type from AndroidBackButtonClickedSignal below. Dispatching one does not reach
	/// the listeners of the other.
	/// </summary>
	public class BackButtonPressedSignal : Signal
	{
	}

	#region Button Action Signals

	public class LobbyBackButtonActionSignal : Signal
	{
	}

	public class ShopBackButtonActionSignal : Signal
	{
	}

	public class SettingsButtonClickedSignal : Signal
	{
	}

	public class CloseSettingsSignal : Signal
	{
	}

	#endregion

	public class CloseAllWindowsSignal : Signal
	{
	}
	
	public class AndroidBackButtonClickedSignal : Signal
	{
	}
	/// <summary>
	/// Mutable so that one instance can be reused when toggling the back button.
	/// </summary>
	public class ButtonStateVO
	{
		/// <summary>
		/// Defaults to false, so a freshly created instance dispatched without setting it makes the
		/// back button non-interactable.
		/// </summary>
		public bool interactable;
	}
	/// <summary>
	/// Listeners receive the instance itself. One that keeps the reference will see later toggles
	/// made on that same object.
	/// </summary>
	public class SetBackButtonStateSignal : Signal<ButtonStateVO>
	{
	}
	
}
