/*
 * Enumerations naming analytics categories. They cover A/B tests and their groups, bonus kinds,
 * tracked buttons, currencies, loader funnel steps, match results and stages, login and
 * matchmaking steps, purchase places and items, reconnection, tooltips, tournament, training and
 * tutorial progress, update prompts and win kinds. They hold no logic.
 */
namespace Assets.Scripts.Billiards.App.Analytics.Helper
{
    /// <summary>
    /// Explicit values from 1 keep each test's number fixed if members are reordered; 0 names no
    /// test.
    /// </summary>
    public enum ABTest
    {
        first_run_game_mode = 1,
        buy_cue_confirm_window = 2,
        matching_after_tutorial = 3
    }

    /// <summary>
    /// Groups are numbered 1 and 2, so default(ABTestGroup) is 0 and is neither A nor B.
    /// </summary>
    public enum ABTestGroup
    {
        A = 1,
        B = 2
    }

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
        PowerUp
    }

    public enum CurrencyTypes
    {
        Coins,
        Gold
    }

    public enum FunnelSteps
    {
        Web_Loader,
        Loader_Start,
        Loader_End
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
    /// Numbered from 1, so an unset value of 0 matches no item; the enums here without explicit
    /// values start at 0 and follow declaration order.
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
