/*
 * Reacts to a table connection problem by setting the overlay-window flag that blocks table input.
 * Only when the player service reports NOT_CONNECTED does it send the app state machine back to
 * the lobby and raise one of two follow-up signals, chosen by whether a table reconnect was in
 * progress. The reconnect flag is cleared on every run, so a later issue counts as a fresh loss
 * unless something sets the flag again.
 */
using Assets.Scripts.Billiards.App.Logic.Models;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Lobby.ErrorWindow;
using Assets.Scripts.Billiards.Modules.Table.Model;
using DG.Tweening;
using Gamedesire.SGS.Applogic;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Shared
{
    class TableConnectionIssueCommand : Command
    {
        [Inject]
        public InputEnabledModel InputEnabledModel { get; set; }

        [Inject]
        public ErrorTypes Issue { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public ModalWindowConstructor ModalWindowConstructor { get; set; }

        [Inject]
        public ShowLostConnectionWindowSignal ShowLostConnectionWindowSignal { get; set; }

        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }

        [Inject]
        public FailReconnectingToTableSignal FailReconnectingToTableSignal { get; set; }

        [Inject]
        public LogicConnectionStatusModel LogicConnectionStatusModel { get; set; }

        public override void Execute()
        {
            // This is set before any check, so the overlay flag stays true even when the player
            // service is still connected and nothing else happens.
            InputEnabledModel.OverlayWindowOpened.Value = true;

            if (LogicConnectionStatusModel.PlayerServiceConnectionStatus == SimpleConnectionStatuses.NOT_CONNECTED)
            {
                if (TableConnectionModel.Reconnect)
                {
                    AppStateModel.FSM.ChangeState(AppTransitions.GO_TO_LOBBY);
                    // The reconnect-failure signal is deferred by 0.5 s after the lobby transition
                    // is requested. The lost-connection signal in the other branch is dispatched
                    // at once.
                    DOVirtual.DelayedCall(0.5f, () => { FailReconnectingToTableSignal.Dispatch(); });
                }
                else
                {
                    AppStateModel.FSM.ChangeState(AppTransitions.GO_TO_LOBBY);

                    ShowLostConnectionWindowSignal.Dispatch();
                }
            }
            TableConnectionModel.Reconnect = false;
        }
    }
}
