/*
 * Collects prefab path strings, each built from a folder prefix and an asset name. Because they
 * are compile-time constants, they can be used in attributes and case labels. A constant may use
 * one declared further down, as WINDOWS is used by MODAL_WINDOW. Some groups concatenate a prefix
 * constant and others spell the folder out in full, so renaming a folder means checking both
 * forms.
 */
namespace Assets.Scripts.Common.Helpers 
{
	public class ResourcePath
	{
		/// <summary>
		/// APPLICATION, ASSET_MANAGER, TABLE, CHECK_MAINTENANCE, SCRATCH, DAILY_BONUS, the special
		/// offer paths and ACTION_POOL are built from this root. Every other path repeats the
		/// literal.
		/// </summary>
		public const string PREFABS = "Prefabs/";

		#region Shop

		public const string SHOP = "Prefabs/Shop/";
		/// <summary>
		/// Folder constants end in a slash, so names are appended directly:
		/// "Prefabs/Shop/ShopScene".
		/// </summary>
		public const string SHOP_SCENE_PREFAB = SHOP + "ShopScene";

		#endregion

		#region Lobby

		public const string LOBBY = "Prefabs/Lobby/";

		#endregion
		
		#region Table

		//multiplayer

		public const string MULTIPLAYER = "Prefabs/Table/Multiplayer/";
		/// <summary>
		/// Resolves to "Prefabs/Table/Multiplayer/MultiplayerTableScene".
		/// </summary>
		public const string MULTIPLAYER_TABLE = MULTIPLAYER + "MultiplayerTableScene";
		public const string MULTIPLAYER_TABLE_CONNECTION = MULTIPLAYER + "MultiplayerTableConnection";


		//singleplayer
		public const string SINGLEPLAYER = "Prefabs/Table/Singleplayer";
		/// <summary>
		/// SINGLEPLAYER has no trailing slash, so the name supplies it:
		/// "Prefabs/Table/Singleplayer/SingleplayerTableScene". Adding a slash to both would double
		/// it.
		/// </summary>
		public const string SINGLEPLAYER_TABLE = SINGLEPLAYER + "/SingleplayerTableScene";

		//Shared
		public const string TABLE_SHARED = "Prefabs/Table/Shared/";
		public const string TABLE_PULSING_BALL_HIGHLIGHT = TABLE_SHARED + "PulsingBallHighlight";

		//tutorial
		public const string TUTORIAL = "Prefabs/Table/Tutorial";
		/// <summary>
		/// Same pattern as SINGLEPLAYER: the prefix lacks the slash, so this resolves to
		/// "Prefabs/Table/Tutorial/TutorialTableScene".
		/// </summary>
		public const string TUTORIAL_TABLE = TUTORIAL + "/TutorialTableScene";
		/// <summary>
		/// Resolves to "Prefabs/Table/Tutorial/RadialWave".
		/// </summary>
		public const string RADIAL_WAVE = TUTORIAL + "/RadialWave";


		//table
		public const string RESULTS_SCREEN = MULTIPLAYER + "ResultsScreen/ResultsScreen";
		/// <summary>
		/// Resolves to the same string as RESULTS_SCREEN:
		/// "Prefabs/Table/Multiplayer/ResultsScreen/ResultsScreen".
		/// </summary>
		public const string FRIENDS_RESULTS_SCREEN = MULTIPLAYER + "ResultsScreen/ResultsScreen";

		#endregion
		
		#region SocialPlayerProfile

		public const string PLAYER_PROFILE = "Prefabs/PlayerProfile/";

		#endregion
		
		#region GlobalRankings

		public const string RANKINGS = "Prefabs/Rankings/";

		#endregion
		
		#region Cup

		/// <summary>
		/// This folder sits inside the LOBBY folder but is written out in full, so editing LOBBY
		/// leaves it unchanged.
		/// </summary>
		public const string CUP = "Prefabs/Lobby/Cup/";

		#endregion

		#region FriendsRankings

		public const string FRIENDS_RANKINGS = "Prefabs/FriendsRankings/";

		#endregion

		#region Windows

		/// <summary>
		/// Also written out in full under the lobby folder, with a trailing slash as a folder
		/// prefix.
		/// </summary>
		public const string LOBBY_NOTIFICATIONS = "Prefabs/Lobby/Notifications/";

		public const string BONUS_WINDOW = "Prefabs/Windows/Bonus/BonusWindow";
		public const string CUE_BOUGHT_WINDOW = "Prefabs/Windows/CueBoughtWindow";
		public const string FEEDBACK_WINDOW = "Prefabs/FeedbackWindow/FeedbackWindow";
		public const string SETTINGS_WINDOW = "Prefabs/Settings/SettingsWindow";
		public const string RATE_YOUR_APP_WINDOW = "Prefabs/RateYourApp/RateYourAppWindow";
		public const string CONVERT_GUEST_WINDOW = "Prefabs/Windows/ConvertGuestWindow";
		public const string WINDOWS = "Prefabs/Windows/";
		public const string MODAL_WINDOW = WINDOWS + "ModalWindow";
		/// <summary>
		/// A folder prefix ending in a slash, not a path to a single prefab.
		/// </summary>
		public const string WINDOW_BUTTONS = WINDOWS + "Buttons/";

		#endregion

		#region CupEnd

		/// <summary>
		/// Built from MULTIPLAYER, not CUP, so it equals RESULTS_SCREEN.
		/// </summary>
		public const string CUP_RESULTS_SCREEN = MULTIPLAYER + "ResultsScreen/ResultsScreen";
		/// <summary>
		/// Resolves to "Prefabs/Lobby/Cup/WinnerScreen/CupWinnerScreen".
		/// </summary>
		public const string CUP_WINNER_SCREEN = CUP + "WinnerScreen/CupWinnerScreen";

		#endregion

		#region Application

		public const string APPLICATION = PREFABS + "Application/";

		#endregion
		
		#region AssetManager

		public const string ASSET_MANAGER = PREFABS + "AssetManager/";

		public const string LOADING_SCREEN = ASSET_MANAGER + "LoadingScreen";

		#endregion
		
		#region Table

		/// <summary>
		/// Same folder as the table literals above, which do not use this constant.
		/// </summary>
		public const string TABLE = PREFABS + "Table/";

		#endregion

		#region Achievements

		public const string ACHIEVEMENTS_NOTIFICATION = TABLE + "AchievementsNotification/";

		/// <summary>
		/// Resolves to "Prefabs/Table/AchievementsNotification/AchievementNotification"; the folder
		/// name is plural and the prefab name singular.
		/// </summary>
		public const string ACHIEVEMENT_NOTIFICATION_WINDOW = ACHIEVEMENTS_NOTIFICATION + "AchievementNotification";

		#endregion

		#region Preloader

		/// <summary>
		/// Resolves to "Prefabs/Preloader/CheckMaintenance". The folder has no constant of its own.
		/// </summary>
		public const string CHECK_MAINTENANCE = PREFABS + "Preloader/" + "CheckMaintenance";

		#endregion

		#region Scratch

		public const string SCRATCH = PREFABS + "Scratch/";
		public const string SCRATCH_CARDS_WINDOW = SCRATCH + "ScratchCardsWindow";

		#endregion

		#region Dailybonus
		public const string DAILY_BONUS = PREFABS + "DailyBonus/";
		public const string DAILY_BONUS_TICKET_SCREEN = DAILY_BONUS + "DailyBonusTicketScreen";
		public const string DAILY_BONUS_SUITCASE_SCREEN = DAILY_BONUS + "DailyBonusSuitcaseScreen";

		#endregion

		#region Special offer

		public const string SHOW_SPECIAL_OFFER = PREFABS + "SpecialOffer/ShowSpecialOffer";
		/// <summary>
		/// Both special offer paths repeat the "SpecialOffer/" folder literally instead of sharing
		/// a prefix.
		/// </summary>
		public const string SPECIAL_OFFER_WINDOW = PREFABS + "SpecialOffer/SpecialOfferWindow";

		#endregion

		#region Action pool

		public const string ACTION_POOL = PREFABS + "ActionPool/";

		/// <summary>
		/// Each window sits in its own subfolder, for example
		/// "Prefabs/ActionPool/ChoosePowerUp/ChoosePowerUpWindow".
		/// </summary>
		public const string CHOOSE_POWER_UPS_WINDOW = ACTION_POOL + "ChoosePowerUp/ChoosePowerUpWindow";
		public const string CHOOSE_COLLECSTIBLE_WINDOW = ACTION_POOL + "ChooseCollectible/ChooseCollectibleWindow";
		/// <summary>
		/// Stored in the ChooseCollectible subfolder, next to CHOOSE_COLLECSTIBLE_WINDOW.
		/// </summary>
		public const string CHOOSE_AVATAR_WINDOW = ACTION_POOL + "ChooseCollectible/ChooseAvatarWindow";
		public const string LOOTBOX_WINDOW = ACTION_POOL + "LootBox/LootBoxWindow";
		public const string LOW_MONEY_WINDOW = ACTION_POOL + "LowMoney/LowMoneyWindow";
		public const string CURRENCY_WINDOW = ACTION_POOL + "Currency/CurrencyWindow";

		public const string WELCOME_MESSAGE_WINDOW = ACTION_POOL + "WelcomeScreen/WelcomeMessageWindow";
		public const string CHOOSE_NICKNAME_WINDOW = ACTION_POOL + "WelcomeScreen/ChooseNicknameWindow";
		/// <summary>
		/// The constant has no Window suffix, but the path ends in "ChooseFirstAvatarWindow", in
		/// the same WelcomeScreen subfolder as the lines around it.
		/// </summary>
		public const string CHOOSE_FIRST_AVATAR = ACTION_POOL + "WelcomeScreen/ChooseFirstAvatarWindow";
		public const string CLAIM_WELCOME_GIFT_WINDOW = ACTION_POOL + "WelcomeScreen/ClaimWelcomeGiftWindow";
		public const string PREMATCHING_WINDOW = ACTION_POOL + "PreMatching/PreMatchingWindow";
		#endregion

	}

}
