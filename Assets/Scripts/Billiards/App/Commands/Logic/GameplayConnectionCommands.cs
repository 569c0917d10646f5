/*
 * Turns SGS connector events into app reactions. The base Execute first writes the event's
 * SimpleStatus into LogicConnectionStatusModel, in the field for the connector named by
 * SgsConnector.Identity. It then calls that connector's hook and logs all three statuses. The
 * subclasses handle connect, disconnect, reconnection start, success and timeout: they start a
 * player session, raise connection-issue signals, open or close a reconnecting modal, or move the
 * app state machine. LogicConnectionStatusModel is the state they share, and its
 * ReconnectionNotificationActive flag stops a second reconnecting window from opening while the
 * flag is set.
 */
using System;
using Assets.Scripts.ActionPool.Analytics.Helper;
using Assets.Scripts.Billiards.App.Logic.Models;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Billiards.Modules.Scratch;
using Gamedesire.SGS.Applogic;
using Gamedesire.SGS.Events;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Commands.Logic
{
    /// <summary>
    /// Subclasses supply only the three per-connector hooks, while identity dispatch, status
    /// recording and logging stay in this base class.
    /// </summary>
    public abstract class SGSAbstractCommand : Command
    {
        [Inject] public SgsService SgsConnector { get; set; }
        /// <summary>
        /// Event payload injected with each command: its SimpleStatus is recorded before any hook
        /// runs, and the disconnect handling also reads its Reason.
        /// </summary>
        [Inject] public ConnectionStatusArgs ConnectionStatusArgs { get; set; }
        [Inject] public LogicConnectionStatusModel LogicConnectionStatusModel { get; set; }
        [Inject] public AppStateModel AppStateModel { get; set; }

        protected SGSAbstractCommand()
        {
        }

        public override void Execute()
        {
            // Gamestate maps to PlayerServiceConnectionStatus and Cup maps to
            // TournamentServiceConnectionStatus. The status is written before the hook, so a hook
            // that reads the model, such as the success command's, already sees the new value.
            switch (SgsConnector.Identity)
            {
                case SgsService.SgsIdentities.GamestateService:
                    LogicConnectionStatusModel.PlayerServiceConnectionStatus = ConnectionStatusArgs.SimpleStatus;
                    OnGamestateConnectorAction();
                    break;

                case SgsService.SgsIdentities.TableService:
                    LogicConnectionStatusModel.TableServiceConnectionStatus = ConnectionStatusArgs.SimpleStatus;
                    OnTableConnectorAction();
                    break;

                case SgsService.SgsIdentities.CupService:
                    LogicConnectionStatusModel.TournamentServiceConnectionStatus = ConnectionStatusArgs.SimpleStatus;
                    OnCupConnectorAction();
                    break;

                default:
                    // An identity outside the three known connectors throws before any status is
                    // written, any hook runs or anything is logged.
                    throw new Exception(string.Format("Unexpected identity: {0}", SgsConnector.Identity));
            }
            // Runs after the hook, so the log shows the values a hook overwrote, such as the
            // Disconnected set by the disconnect and timeout commands.
            PrintStatus();
        }

        private void PrintStatus()
        {
            Debug.LogFormat("SGSAbstractCommand: {0}\nPlayerService: {1}\n TableService: {2}\n TournamentService: {3}",
                AppStateModel.FSM.CurrentState,
                LogicConnectionStatusModel.PlayerServiceConnectionStatus,
                LogicConnectionStatusModel.TableServiceConnectionStatus,
                LogicConnectionStatusModel.TournamentServiceConnectionStatus);
        }


        protected abstract void OnGamestateConnectorAction();

        protected abstract void OnTableConnectorAction();

        protected abstract void OnCupConnectorAction();
    }


    public class SGSConnectedCommand : SGSAbstractCommand
    {
        [Inject] public IPlayerService PlayerService { get; set; }
        [Inject] public App.Analytics.Signals.StartSessionSignal StartSessionSignal { get; set; }

        public SGSConnectedCommand()
        {
            
        }

        protected override void OnGamestateConnectorAction()
        {
            // Only a gamestate connection does work here. It starts a player session, requests
            // config, gamestate, games info and daily bonus, and then raises the analytics session
            // start. Table and cup connections need nothing beyond the status the base class
            // recorded.
            PlayerService.StartSession();
            PlayerService.LoadConfig();
            PlayerService.LoadGamestate();
            PlayerService.LoadGamesInfo();
            PlayerService.LoadDailyBonus();
            StartSessionSignal.Dispatch();
        }

        protected override void OnTableConnectorAction()
        {
        }

        protected override void OnCupConnectorAction()
        {
        }
    }

    public class SGSDisconnectedCommand : SGSAbstractCommand
    {
        [Inject] public Signals.PlayerServiceConnectionIssueSignal PlayerServiceConnectionIssueSignal { get; set; }
        [Inject] public Signals.TableConnectionIssueSignal TableConnectionIssueSignal { get; set; }
        
        public SGSDisconnectedCommand()
        {
            
        }

        protected override void OnGamestateConnectorAction()
        {
            // Reports the lost gamestate connection, then forces the player status to Disconnected
            // whatever SimpleStatus the base recorded.
            PlayerServiceConnectionIssueSignal.Dispatch(Modules.Lobby.ErrorWindow.ErrorTypes.LOST_SERVER_CONNECTION);
            LogicConnectionStatusModel.PlayerServiceConnectionStatus = SimpleConnectionStatuses.Disconnected;
        }

        protected override void OnTableConnectorAction()
        {
            // Only these two reasons clear the reconnecting flag and report a lost connection. Any
            // other reason just marks the table Disconnected, with no signal.
            if (ConnectionStatusArgs.Reason == "ReconnectionTimeout" || ConnectionStatusArgs.Reason == "Connection dropped")
            {
                LogicConnectionStatusModel.ReconnectionNotificationActive = false;
                TableConnectionIssueSignal.Dispatch(Modules.Lobby.ErrorWindow.ErrorTypes.LOST_SERVER_CONNECTION);
            }
            LogicConnectionStatusModel.TableServiceConnectionStatus = SimpleConnectionStatuses.Disconnected;
        }

        protected override void OnCupConnectorAction()
        {
            // A cup disconnect is only recorded; unlike the table and gamestate cases, no issue
            // signal is raised.
            LogicConnectionStatusModel.TournamentServiceConnectionStatus = SimpleConnectionStatuses.Disconnected;
        }
    }
    
    public class SGSReconnectionBeginCommand : SGSAbstractCommand
    {
        [Inject] public ModalWindowConstructor ModalWindowConstructor { get; set; }

        public SGSReconnectionBeginCommand()
        {
            
        }

        protected override void OnGamestateConnectorAction()
        {
            CreateReconnectionNotification();
        }

        protected override void OnTableConnectorAction()
        {
            CreateReconnectionNotification();
        }

        protected override void OnCupConnectorAction()
        {
            CreateReconnectionNotification();
        }

        private void CreateReconnectionNotification()
        {
            // All three connectors share this flag. If gamestate and table both begin
            // reconnecting, only the first event opens a window.
            if (LogicConnectionStatusModel.ReconnectionNotificationActive)
                return;

            var headerElement = new TitleTextDialogWindowElement("IDS_RECONNECTING");
            var contentElement = new ReconnectContentWindowElement();
            // The flag is cleared again when the success command closes the window, or by the
            // disconnect and timeout commands.
            LogicConnectionStatusModel.ReconnectionNotificationActive = true;
            ModalWindowConstructor.CreateModalWindow(WindowManager.Window.MODAL, headerElement, contentElement, null,
                null);
        }
    }
    
    public class SGSReconnectionSuccessCommand : SGSAbstractCommand
    {
        [Inject] public TableConnectionModel TableConnectionModel { get; set; }

        [Inject] public IPlayerService PlayerService { get; set; }
        
        [Inject] public ScratchModel ScratchModel { get; set; }

        [Inject] public WindowManager.CloseTopWindowSignal CloseTopWindowSignal { get; set; }
        
        public SGSReconnectionSuccessCommand()
        {
            
        }

        protected override void OnGamestateConnectorAction()
        {
            // A returning gamestate link triggers the full recovery: reload the gamestate, try to
            // close the notice, leave flows that the outage broke, and reset the scratch model.
            // The state handlers run in this order, and each reads CurrentState as the earlier
            // ones left it.
            PlayerService.LoadGamestate();
            TryToCloseNotification();
            HandleMatchingCase();
            HandleTableConnectingCase();
            HandleOnTableWithoutConnectionCase();
            ResetModels();
        }

        protected override void OnTableConnectorAction()
        {
            TryToCloseNotification();
        }

        protected override void OnCupConnectorAction()
        {
            TryToCloseNotification();
        }

        private void TryToCloseNotification()
        {
            // The notice is only closed once no service is still reconnecting, so one
            // service recovering does not hide the notice while another is still down.
            if (!LogicConnectionStatusModel.IsReconnecting && LogicConnectionStatusModel.ReconnectionNotificationActive)
            {
                LogicConnectionStatusModel.ReconnectionNotificationActive = false;
                // Closes whatever window is on top; the flag is what links this call to the
                // reconnecting modal opened earlier.
                CloseTopWindowSignal.Dispatch();
            }
        }

        private void HandleMatchingCase()
        {
            // Matching that was in progress when the gamestate link returned is abandoned by
            // stepping back out of MATCHING_PLAYERS.
            if (AppStateModel.FSM.CurrentState == AppStates.MATCHING_PLAYERS)
            {
                AppStateModel.FSM.ChangeState(AppTransitions.GO_BACK);
            }
        }

        private void HandleTableConnectingCase()
        {
            // Applies only when a table connection was being set up and the table link is down.
            // The match type picks where to go next: Tournament returns to cup matching, Regular
            // to normal matching, and any other type to the lobby.
            if (AppStateModel.FSM.CurrentState == AppStates.CONNECTING_TO_TABLE &&
                LogicConnectionStatusModel.TableServiceConnectionStatus == SimpleConnectionStatuses.Disconnected)
            {
                if (TableConnectionModel.MatchType == MatchTypes.Tournament)
                {
                    AppStateModel.FSM.ChangeState(AppTransitions.PROCEED_TO_MATCHING_CUP);
                }
                else if (TableConnectionModel.MatchType == MatchTypes.Regular)
                {
                    AppStateModel.FSM.ChangeState(AppTransitions.PROCEED_TO_MATCHING);
                }
                else
                {
                    AppStateModel.FSM.ChangeState(AppTransitions.GO_TO_LOBBY);
                }
            }
        }
        
        private void HandleOnTableWithoutConnectionCase()
        {
            // A game or results screen whose table link is Disconnected cannot continue, so the
            // app goes to the lobby. A table that is still connected is left in place.
            if (LogicConnectionStatusModel.TableServiceConnectionStatus == SimpleConnectionStatuses.Disconnected)
            {
                if (AppStateModel.FSM.CurrentState == AppStates.PLAYING_GAME ||
                    AppStateModel.FSM.CurrentState == AppStates.GAME_RESULTS)
                {
                    AppStateModel.FSM.ChangeState(AppTransitions.GO_TO_LOBBY);
                }
            }
        }

        private void HandleOnCupWithoutConnectionCase()
        {
            if (LogicConnectionStatusModel.TournamentServiceConnectionStatus ==
                SimpleConnectionStatuses.Disconnected &&
                AppStateModel.FSM.CurrentState == AppStates.MATCHING_CUP_PLAYERS)
            {
                AppStateModel.FSM.ChangeState(AppTransitions.GO_TO_LOBBY);
            }
        }

        private void ResetModels()
        {
            ScratchModel.Reset();
        }
    }

    public class SGSReconnectionTimeoutCommand : SGSAbstractCommand
    {
        [Inject] public Signals.PlayerServiceConnectionIssueSignal PlayerServiceConnectionIssueSignal { get; set; }
        [Inject] public Signals.TableConnectionIssueSignal TableConnectionIssueSignal { get; set; }
        [Inject] public Signals.CupConnectionIssueSignal CupConnectionIssueSignal { get; set; }
        
        public SGSReconnectionTimeoutCommand()
        {
        }

        protected override void OnGamestateConnectorAction()
        {
            // A timeout on any connector clears the reconnecting flag, dispatches that connector's
            // issue signal and marks its status Disconnected, overriding what the base recorded.
            LogicConnectionStatusModel.ReconnectionNotificationActive = false;
            PlayerServiceConnectionIssueSignal.Dispatch(Modules.Lobby.ErrorWindow.ErrorTypes.LOST_SERVER_CONNECTION);
            LogicConnectionStatusModel.PlayerServiceConnectionStatus = SimpleConnectionStatuses.Disconnected;
            
        }

        protected override void OnTableConnectorAction()
        {
            LogicConnectionStatusModel.ReconnectionNotificationActive = false;
            TableConnectionIssueSignal.Dispatch(Modules.Lobby.ErrorWindow.ErrorTypes.LOST_SERVER_CONNECTION);
            LogicConnectionStatusModel.TableServiceConnectionStatus = SimpleConnectionStatuses.Disconnected;
        }

        /// <summary>
        /// The cup timeout has its own CupConnectionIssueSignal, whereas the cup disconnect above
        /// raises none.
        /// </summary>
        protected override void OnCupConnectorAction()
        {
            LogicConnectionStatusModel.ReconnectionNotificationActive = false;
            CupConnectionIssueSignal.Dispatch(Modules.Lobby.ErrorWindow.ErrorTypes.LOST_SERVER_CONNECTION);
            LogicConnectionStatusModel.TournamentServiceConnectionStatus = SimpleConnectionStatuses.Disconnected;
        }
    }
}
