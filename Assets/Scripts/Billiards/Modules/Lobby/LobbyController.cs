/*
 * Turns app state machine transitions into lobby actions. Entering CONNECTING_TO_TABLE, TRAINING
 * or TUTORIAL dispatches the matching signal after the slow window-animation delay. Entering
 * MAIN_LOBBY, or starting in it, shows the daily bonus ticket screen when a bonus is waiting.
 * MATCHING_FRIENDS is moved on to CONNECT_TO_TABLE after 0.3 s, and a 5 s timeout sends it back to
 * the lobby unless PLAYING_GAME cancels it first. Delayed dispatches target this component, so
 * OnDestroy can stop them together.
 */
using Assets.Scripts.Billiards.App;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby
{
    public class LobbyController : StrangeBehaviour
    {
        [Inject]
        public AppStateModel AppStateModel { get; set; }
        [Inject]
        public CreateTableSignal CreateTableSignal { get; set; }
        [Inject]
        public OpenPracticeSignal OpenPractice { get; set; }
        [Inject]
        public OpenTutorialSignal OpenTutorial { get; set; }
        [Inject]
        public EnterTournamentSignal EnterTournamentSignal { get; set; }
        [Inject]
        public ShowDailyBonusTicketScreenSignal ShowDailyBonusTicketScreenSignal { get; set; }
        [Inject]
        public DailyBonusModel DailyBonusModel { get; set; }

        [SerializeField] private CanvasGroup CanvasGroup;

        /// <summary>
        /// Holds the five-second friend-matching timeout. It is not targeted at this, so DOKill on
        /// this would not stop it, and it is therefore killed through this field.
        /// </summary>
        private Tween friendMatchingControlTween;

        protected override void Start()
        {
            base.Start();
            // Subscribes first and then handles the current state once, so a lobby that is already
            // in MAIN_LOBBY at Start still gets the bonus check.
            AppStateModel.FSM.StateChanged += onStateChanged;
            var currentState = AppStateModel.FSM.CurrentState;
            CheckProgressiveBonusScreen(currentState);
        }

        private void CheckProgressiveBonusScreen(AppStates currentState)
        {
            if (currentState == AppStates.MAIN_LOBBY)
            {
                HandleProgressiveBonusScreen();
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            AppStateModel.FSM.StateChanged -= onStateChanged;
            // Stops the delayed dispatches targeted at this, so no signal fires after destruction;
            // the friend timeout is killed separately on the next line.
            this.DOKill();
            if(friendMatchingControlTween != null) friendMatchingControlTween.Kill();
        }

        private void onStateChanged(object sender, FSMStateChangedArgs<AppStates, AppTransitions> e)
        {
            // Starts two timers: after 0.3 s BeginPlayWithFriend requests CONNECT_TO_TABLE, and
            // after 5 s OnMatchingWithFriendFailed returns to the lobby only if the state is still
            // MATCHING_FRIENDS.
            if (e.CurrentState == AppStates.MATCHING_FRIENDS)
            {
                DOVirtual.DelayedCall(0.3f, BeginPlayWithFriend).SetTarget(this);
                friendMatchingControlTween = DOVirtual.DelayedCall(5f, OnMatchingWithFriendFailed);
            }
            if (e.CurrentState == AppStates.CONNECTING_TO_TABLE)
            {
                DispatchSignalDelayed(CreateTableSignal);
            }
            if (e.CurrentState == AppStates.TRAINING)
            {
                DispatchSignalDelayed(OpenPractice);
            }
            if (e.CurrentState == AppStates.TUTORIAL)
            {
                DispatchSignalDelayed(OpenTutorial);
            }
            // Runs on every state change, so each entry into MAIN_LOBBY checks the daily bonus
            // again.
            CheckProgressiveBonusScreen(e.CurrentState);

            // Tournament entry is dispatched at once, not delayed, and only when arriving from
            // CUP_TABLE_SELECT.
            if(e.CurrentState == AppStates.MATCHING_CUP_PLAYERS && e.PreviousState == AppStates.CUP_TABLE_SELECT)
                EnterTournamentSignal.Dispatch();
            // Reaching PLAYING_GAME cancels the pending friend-matching timeout.
            if (e.CurrentState == AppStates.PLAYING_GAME && friendMatchingControlTween != null)
            {
                friendMatchingControlTween.Kill();
            }
        }

        private void HandleProgressiveBonusScreen()
        {
            // HasBonusToCollect is read when the dispatch is scheduled, not when it fires.
            if(DailyBonusModel.HasBonusToCollect) DispatchSignalDelayed(ShowDailyBonusTicketScreenSignal);
        }

        private void DispatchSignalDelayed(Signal signal)
        {
            // The delay is WindowAnimationModel.AnimationSpeed.Slow, and the target of this lets
            // OnDestroy cancel pending dispatches.
            DOVirtual.DelayedCall(WindowAnimationModel.AnimationSpeed.Slow, signal.Dispatch).SetTarget(this);
        }

        private void BeginPlayWithFriend()
        {
            AppStateModel.FSM.ChangeState(AppTransitions.CONNECT_TO_TABLE);
        }

        private void OnMatchingWithFriendFailed()
        {
            // Makes the timeout a no-op once matching has moved to any other state.
            if (AppStateModel.FSM.CurrentState == AppStates.MATCHING_FRIENDS)
            {
                AppStateModel.FSM.ChangeState(AppTransitions.GO_TO_LOBBY);
            }
        }

    }
}
