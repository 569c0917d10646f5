/*
 * Enumerations that name analytics categories: bonus kinds, tracked buttons, currencies, match
 * results and stages, login and matchmaking steps, purchase places and items, reconnection, shop
 * buttons and tabs, tooltips, tournament, training and tutorial progress, update prompts and win
 * kinds. They hold no logic; each is a plain set of labels.
 */
namespace Assets.Scripts.ActionPool.Analytics.Helper
{
    public enum BonusTypes
    {
        Scratch,
        Jackpot,
        Half_Hour,
        First_Fb_Login
    }

    public enum ButtonID
    {
        Reset,
        Undo,
        Play,
        Forward,
        Shop,
        Settings,
        PowerUp,
        Avatar
    }

    public enum CurrencyTypes
    {
        Coins,
        Gold
    }

    public enum GameResults
    {
        Won,
        Lost
    }

    public enum GameStages
    {
        Started,
        Ended
    }

    public enum LoginStatuses
    {
        Attempt,
        Failed,
        Canceled,
        Success,
        Logout
    }

    public enum MatchTypes
    {
        Tournament,
        Regular,
        Challenge
    }

    public enum MatchingProgress
    {
        Started,
        Success,
        Aborted,
        Cancelled
    }

    public enum PurchasePlaces
    {
        Shop,
        Quick_Offer,
        Player_Profile,
        Opponent_Profile,
        Top_Bar,
        Table_Enter
    }

    /// <summary>
    /// Numbering starts at 1, so the default value 0 of an unset PurchasedItems matches no member.
    /// The enums here without explicit values number from 0 in declaration order, so inserting or
    /// reordering their members changes their numbers.
    /// </summary>
    public enum PurchasedItems
    {
        Tricks = 1,
        Coins = 2,
        Gold = 3,
        Scratchcards = 4
    }

    public enum ReconnectionStatus
    {
        Connected,
        Not_Connected
    }

    /// <summary>
    /// Explicit values from 1 keep each member's number fixed even if members are reordered, and 0
    /// names no button.
    /// </summary>
    public enum ShopButtonID
    {
        GameChipsCounter = 1,
        GoldCounter = 2,
        LowMoneyWindow = 3,
        LobbyShop = 4,
        CurrencyPanelHearts = 5,
        CurrencyPanelCoins = 6
    }

    /// <summary>
    /// Numbered from 1 like ShopButtonID, so default(ShopTabID) is 0 and matches no tab.
    /// </summary>
    public enum ShopTabID
    {
        Currency = 1,
        AvatarsFrame = 2,
        AvatarsView = 3,
        Cues = 4,
        BallViews = 5
    }

    public enum TooltipID
    {
        Shop_Button,
        Start_Tutorial_Settings_Button
    }

    public enum TournamentProgress
    {
        Signed_In,
        Signed_Out,
        Started,
        Eliminated,
        Won
    }

    public enum TrainingStatuses
    {
        Start,
        Ongoing,
        End
    }

    public enum TutorialStartType
    {
        First_Session,
        Manual
    }

    public enum TutorialStatus
    {
        Started,
        Progress,
        Ended,
        Cancelled
    }

    public enum UpdateStatus
    {
        Notification_Displayed,
        Discard_notification,
        Update_Click,
        Update_Successful,
        Update_Unsuccessful
    }

    public enum WinTypes
    {
        Regular,
        Surrender,
        Disconnect
    }
}
