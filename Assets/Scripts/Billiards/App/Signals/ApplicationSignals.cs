/*
 * Declares the application's StrangeIoC signal types, each an empty subclass of Signal, Signal<T>
 * or Signal<T, U>, so that every class is its own injectable key and a dispatch reaches only the
 * listeners bound to that exact type. The type parameters fix what a dispatcher must pass and what
 * a listener must accept, in the same order. ScratchcardAwardedSignalVO is the one plain class
 * here: an immutable value object that ScratchcardAwardedSignal carries. Adding a signal means
 * declaring a new class here, because two signals with the same payload are still told apart only
 * by their class.
 */
using Assets.Scripts.Billiards.Modules.FeedbackWindow;
using Assets.Scripts.Billiards.Modules.Rankings.Models;
using Assets.Scripts.Common.Helpers;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.Signals
{
    public class IndicateBackButtonSignal : Signal
    {

    }

    public class OpenFeedbackWindowSignal : Signal
    {

    }

    public class OpenSettingsWindowSignal : Signal
    {

    }

    public class ShowConcedeWindowSignal : Signal
    {
        
    }

    public class ConcedeConfirmedSignal : Signal
    {

    }

    public class DisableTableInputSignal : Signal
    {

    }

    public class EnableTableInputSignal : Signal
    {

    }

    /// <summary>
    /// Listeners receive the FeedbackType value passed to Dispatch.
    /// </summary>
    public class SendFeedbackEmailSignal : Signal<FeedbackType>
    {

    }

    public class FeedbackWindowOpenedSignal: Signal
    {

    }

    public class FeedbackWindowClosedSignal : Signal
    {

    }

    /// <summary>
    /// Each closed form, such as NewNotificationSignal&lt;int&gt; versus
    /// NewNotificationSignal&lt;string&gt;, is a separate type, so it is injected and listened to
    /// separately for every T in use.
    /// </summary>
    public class NewNotificationSignal<T> : Signal<T>
    {

    }

    public class GetRankingsSignal : Signal
    {

    }

    public class RankingsReadySignal : Signal
    {
        
    }

    public class ShowGlobalRankingsSignal : Signal
    {
        
    }

    /// <summary>
    /// ShowRankingTypeSignal and RankingShownSignal both carry a RankingTypes value but are
    /// distinct classes, so a listener on one never hears a dispatch of the other.
    /// </summary>
    public class ShowRankingTypeSignal : Signal<RankingTypes>
    {

    }


    public class RankingShownSignal : Signal<RankingTypes>
    {

    }

    /// <summary>
    /// The payload is FSMStateChangedArgs closed over Models.AppStates and Models.AppTransitions,
    /// so only state changes of that machine can be sent here.
    /// </summary>
    public class ChangeStateSignal : Signal<FSMStateChangedArgs<Models.AppStates, Models.AppTransitions>>
    {
    }

    public class NotHaveEnoughtGCSignal : Signal<Billiards.Modules.QuickOffer.NotEnoughResourcesVO>
    {
    }

    public class FinishedParsingTotalWinningsSignal : Signal
    {

    }

    public class ShowFriendsRankingsSignal : Signal
    {
        
    }

    public class FriendsRankingsPreparedSignal : Signal
    {
        
    }

    public class ClaimBonusCoinsClickedSignal : Signal
    {
    }

    public class GamechipsBonusClaimedSignal : Signal
    {
    }

    public class GamechipsBonusAnimationSignal : Signal<BonusAnimationSignalVO>
    {
    }

    public class GoldBonusAnimationSignal : Signal<BonusAnimationSignalVO>
    {
    }

    /// <summary>
    /// Both fields are readonly and set once in the constructor with no checks, so a zero or
    /// negative quantity reaches listeners unchanged.
    /// </summary>
    public class ScratchcardAwardedSignalVO
    {
        public readonly int symbolNumber;
        public readonly long quantity;

        public ScratchcardAwardedSignalVO(
            int symbolNumber,
            long quantity)
        {
            this.symbolNumber = symbolNumber;
            this.quantity = quantity;
        }
    }

    public class SetCountersToZeroSignal : Signal{}

    public class MapRootSoundSignal : Signal { }

    public class NoGamechipsWarningSignal : Signal { }

    public class NoGoldWarningSignal : Signal { }

    /// <summary>
    /// Two payloads: listeners take the shop item first, then the PurchasePlaces value.
    /// </summary>
    public class PerformInGamePurchaseSignal : Signal<Billiards.Modules.Shop.Models.ShopItemBaseVO, Analytics.Helper.PurchasePlaces>
    {
    }

    public class ShowLostConnectionWindowSignal : Signal
    {
    }

    public class ShowWaitingWindowSignal : Signal<string>
    {
    }

    /// <summary>
    /// Carries a JSON value plus an Action that the dispatcher supplies for the receiver to call.
    /// </summary>
    public class ShowMaintenanceSignal : Signal<JSON, System.Action>
    {
    }

    public class FirstTimeLobbySeenSignal : Signal
    {

    }

    public class ShowScratchcardsWindowSignal : Signal
    {
    }

    public class ScratchcardShownSignal : Signal
    {
    }

    public class ShowDailyBonusTicketScreenSignal : Signal
    {
    }

    public class ProgressiveBonusCollectedSignal : Signal<System.Collections.Generic.List<Modules.DailyBonus.Models.IDailyBonusReward>>
    {
    }

    public class ShowDailyBonusSuitcaseScreenSignal : Signal
    {
    }

    public class SuitcaseClickedSignal : Signal
    {
    }

    public class DailyBonusZoomAnimationFinishedSignal : Signal
    {
    }

    public class BeginCollectDailyBonusSignal : Signal
    {
    }

    public class PlayNormalDailyBonusRewardSignal : Signal
    {
    }

    public class HideDailyBonusTicketsSignal : Signal
    {
    }

    public class ScheduleDailyBonusCheckSignal : Signal
    {

    }

    public class DailyBonusReadySignal : Signal
    {
    }

    /// <summary>
    /// Carries a string and a UnityAction, in that order.
    /// </summary>
    public class ShowReconnectWindowSignal : Signal<string, UnityEngine.Events.UnityAction>
    {

    }

    public class TryReconnectToTableSignal : Signal<ReconnectToTableVO>
    {

    }

    public class ReconnectingToTableSignal : Signal<ReconnectToTableVO>
    {

    }

    public class FailReconnectingToTableSignal : Signal
    {

    }

    public class ChangeLanguageSignal : Signal<string>
    {
        
    }

    public class HideSettingsSignal : Signal
    {

    }

    public class ShowWarmupBonusSignal : Signal
    {

    }

    public class CollectWarmupBonusSignal : Signal
    {
          
    }

    public class ScratchcardScratchedSignal : Signal
    {

    }

    public class ScratchcardAwardedSignal : Signal<ScratchcardAwardedSignalVO>
    {

    }

    public class ScratchcardChargedConfirmationSignal : Signal
    {

    }

    public class BegunScratchingScratchcardSignal : Signal
    {

    }

    public class AutoscratchSignal : Signal
    {

    }

    public class NextScratchSignal : Signal
    {

    }

    public class CouldntCreateTableSignal : Signal
    {

    }

    public class AppOpenedFromNotificationSignal : Signal<Modules.DeviceNotifications.NotificationData>
    {

    }

    public class AppInFocusSignal : Signal
    {

    }

    public class AppOutOfFocusSignal : Signal
    {

    }

    public class HidePreloaderImageSignal : Signal
    {

    }

    /// <summary>
    /// This signal and the five after it each carry one bool flag.
    /// </summary>
    public class UpdateTopBarStateSignal : Signal<bool>
    {

    }

    public class UpdateBackButtonStateSignal : Signal<bool>
    {

    }

    public class UpdateAvatarStateSignal : Signal<bool>
    {

    }

    public class UpdateLevelStateSignal : Signal<bool>
    {

    }

    public class BlockTopBarInputSignal : Signal<bool>
    {

    }

    public class UpdateShopCountersStateSignal : Signal<bool>
    {

    }

    public class FeaturesParsedSignal : Signal
    {

    }

    public class OpenRateAppWindowSignal : Signal
    {

    }

    public class ShowConvertGuestWindowSignal : Signal
    {

    }

    public class PlayButtonClickSoundSignal : Signal
    {

    }
}
