/*
 * Restarts play after a successful rematch, but only while the app is showing game results; in any
 * other state it does nothing.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Table.Model;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    public class OnRematchSuccessCommand : Command
    {
        [Inject]
        public TableModel TableModel { get; set; }

        [Inject]
        public CloseAllWindowsSignal CloseAllWindows { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        public override void Execute()
        {
            if (AppStateModel.FSM.CurrentState == AppStates.GAME_RESULTS)
            {
                CloseAllWindows.Dispatch();
                TableModel.IsBetweenGames.Value = false;
                TableModel.ResetValuesOnRematch();
				
                // PLAY_AGAIN comes last, after the windows are closed, the between-games flag is
                // cleared and the table model is reset.
                AppStateModel.FSM.ChangeState(AppTransitions.PLAY_AGAIN);
            }
        }
    }
}
