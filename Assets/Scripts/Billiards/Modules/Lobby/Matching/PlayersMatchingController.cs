/*
 * Drives the search for an opponent while the matching screen is open. On Start it subscribes to
 * the find-game signals and the state machine, sends the first search request, keeps the screen
 * awake, and reports that matching has started. Each searching signal schedules another request 5
 * s later, which gives a poll loop until a success or fail signal arrives. A success fills
 * TableConnectionModel and moves to the table after 3 s. A failure returns to the lobby, and a
 * GO_BACK transition ends the search. Every subscription and tween is released in OnDestroy.
 */
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services.FindGame;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using Assets.Scripts.ActionPool.Analytics;
using Helper = Assets.Scripts.ActionPool.Analytics.Helper;
using Assets.Scripts.ActionPool.PowerUp;
using Assets.Scripts.ActionPool.Player;

namespace Assets.Scripts.Billiards.Modules.Lobby.Matching
{
    class PlayersMatchingController : StrangeBehaviour
    {
        #region Injected services

        [Inject]
        public IPlayerService PlayerService { get; set; }

        #endregion

        #region Injected Models

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public IFindGameService FindGameService { get; set; }

        [Inject]
        public FindGameSuccessSignal FindGameSuccessSignal { get; set; }

        [Inject]
        public FindGameSearchingSignal FindGameSearchingSignal { get; set; }

        [Inject]
        public FindGameFailSignal FindGameFailSignal { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject("OpponentPlayerInfoModel")]
        public PlayerInfoModel OpponentPlayerInfoModel { get; set; }

        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }

        [Inject]
        public ConfigModel ConfigModel { get; set; }

        [Inject]
        public BackButtonPressedSignal BackButtonPressed { get; set; }

        [Inject]
        public SetBackButtonStateSignal SetBackButtonState { get; set; }

        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }

        [Inject]
        public AppsFlyerService AppsFlyerService { get; set; }

        #endregion

        private GameObject PrizeViewCreated;
        /// <summary>
        /// This holds the pending 5 s retry that the searching signal schedules. It is set to null
        /// by KillSearchingGame.
        /// </summary>
        private Tween searchingGameTween;
        /// <summary>
        /// This is the transition treated as leaving matchmaking; onStateChange compares each FSM
        /// transition against it.
        /// </summary>
        private AppTransitions findGameExitTransition = AppTransitions.GO_BACK;

        protected override void Start()
        {
            base.Start();
            // The opponent info is cleared before any signal can deliver new opponent data.
            OpponentPlayerInfoModel.Clear();

            BackButtonPressed.AddListener(onBackPressedSignal);
            FindGameSuccessSignal.AddListener(onFindGameSuccessSignal);
            FindGameSearchingSignal.AddListener(onFindGameSearchingSignal);
            FindGameFailSignal.AddListener(onFindGameFailSignal);
            AppStateModel.FSM.StateChanged += onStateChange;

            // In MATCHING_FRIENDS no search request is sent from here, although all listeners are
            // still registered.
            if (AppStateModel.FSM.CurrentState != AppStates.MATCHING_FRIENDS)
                findGame();

            // The screen is kept awake during matching, and OnDestroy restores the system setting.
            UnityEngine.Screen.sleepTimeout = SleepTimeout.NeverSleep;
            SendAnalyticsMatchingEvent(Helper.MatchingProgress.Started);
        }

        protected override void OnDestroy()
        {
            UnityEngine.Screen.sleepTimeout = SleepTimeout.SystemSetting;
            BackButtonPressed.RemoveListener(onBackPressedSignal);
            FindGameSuccessSignal.RemoveListener(onFindGameSuccessSignal);
            FindGameSearchingSignal.RemoveListener(onFindGameSearchingSignal);
            FindGameFailSignal.RemoveListener(onFindGameFailSignal);
            AppStateModel.FSM.StateChanged -= onStateChange;
            // This kills tweens targeted at this component, including the 3 s delayed connect
            // call, so it cannot fire after destruction.
            this.DOKill();
            if(searchingGameTween != null)
            {
                KillSearchingGame();
            }
            
            base.OnDestroy();
        }

        private void KillSearchingGame()
        {
            searchingGameTween.Kill();
            searchingGameTween = null;
            
        }

        /// <summary>
        /// When the user leaves through the GO_BACK transition, the pending retry is cancelled, the
        /// service is told to exit the search, and the abort is reported.
        /// </summary>
        private void onStateChange(object sender, FSMStateChangedArgs<AppStates, AppTransitions> e)
        {
            if (e.Transition == findGameExitTransition)
            {
                KillSearchingGame();
                FindGameService.FindGameExit();
                SendAnalyticsMatchingEvent(Helper.MatchingProgress.Aborted);
            }
                
        }

        private void onFindGameSuccessSignal(FindGameSuccessData data)
        {
            // A success that arrives while the app is already connecting to a table is ignored.
            if (AppStateModel.FSM.CurrentState == AppStates.CONNECTING_TO_TABLE) return;

            KillSearchingGame();
            PlayerService.LoadGameState(PlayerGamestateModel.PlayerSocialModel.ID);

            // The listener is removed at once, so a repeated success signal during the 3 s wait is
            // not handled twice.
            FindGameSuccessSignal.RemoveListener(onFindGameSuccessSignal);

            // Back is made non-interactable for the 3 s wait and re-enabled inside the delayed
            // call.
            SetBackButtonInteractableState(false);

            // After 3 s the connection model is filled before the CONNECT_TO_TABLE transition is
            // requested. After that the success is reported, back is re-enabled, and this
            // component removes itself.
            DOVirtual.DelayedCall(3, () => {
                PrepareTableConnection(data);
                AppStateModel.FSM.ChangeState(AppTransitions.CONNECT_TO_TABLE);
                SendAnalyticsMatchingEvent(Helper.MatchingProgress.Success);
                SetBackButtonInteractableState(true);

                // Only this component is destroyed, not its GameObject. Its OnDestroy then removes
                // the remaining listeners.
                if (gameObject != null) Destroy(GetComponent<PlayersMatchingController>());
            }).SetTarget(this);
        }

        private void SetBackButtonInteractableState(bool interactable)
        {
            var signal = new ButtonStateVO();
            signal.interactable = interactable;
            SetBackButtonState.Dispatch(signal);
        }

        private void PrepareTableConnection(FindGameSuccessData data)
        {
            TableConnectionModel.OpponentUserID = data.UserID;
            TableConnectionModel.OpponentAvatarFrame = data.AvatarFrame;
            TableConnectionModel.OpponentAvatarView= data.AvatarView;
            TableConnectionModel.OpponentCue = data.Cue;
            TableConnectionModel.Location = data.Location;
            // The table config is indexed by AppStateModel.CurrentStake, not by the
            // ChooseLevelModel level used by the stake and prize labels.
            TableConnectionModel.TableConfig = ConfigModel.TableConfigs.TableConfigs[AppStateModel.CurrentStake];
            TableConnectionModel.OpponentCountry = data.Country;
            TableConnectionModel.MatchType = Helper.MatchTypes.Regular;
            // The connection is marked as a fresh regular match rather than a reconnect.
            TableConnectionModel.Reconnect = false;
        }

        private void onFindGameSearchingSignal()
        {
            // Each searching signal schedules one more FindGame call after 5 s and keeps that
            // tween so it can be killed on success, exit or destroy.
            searchingGameTween = DOVirtual.DelayedCall(5, findGame);
        }

        private void findGame()
        {
            FindGameService.FindGame();
        }

        private void onFindGameFailSignal()
        {
            SendAnalyticsMatchingEvent(Helper.MatchingProgress.Cancelled);
            AppStateModel.FSM.ChangeState(AppTransitions.GO_TO_LOBBY);
            // Destroy takes effect at the end of the frame, so the Clear call below still runs.
            Destroy(GetComponent<PlayersMatchingController>());
            OpponentPlayerInfoModel.Clear();
        }

        private void onBackPressedSignal()
        {
            // Back only fades this view out. Leaving the search is handled in onStateChange when
            // the GO_BACK transition fires.
            GetComponent<CanvasGroup>().DOFade(0, 0.4f);
        }

        private void SendAnalyticsMatchingEvent(Helper.MatchingProgress matchingProgress)
        {
            AnalyticsEvents.SendMatchingStatusEvent(matchingProgress);
        }
    }
}
