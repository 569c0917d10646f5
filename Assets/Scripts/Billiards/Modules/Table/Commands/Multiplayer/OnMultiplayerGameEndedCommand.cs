/*
 * Handles the end of a multiplayer game. It clears power-ups, marks the table as between games and
 * zeroes both turn timers. It then moves the app state machine to END_PLAY, either at once or, if
 * the table is still connecting, after the next state change.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation;
using Assets.Scripts.Billiards.Modules.Table.PowerUp;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    public class OnMultiplayerGameEndedCommand : Command
    {
        [Inject]
        public TableModel TableModel { get; set; }

        [Inject]
        public TablePowerUpsModel TablePowerUpsModel { get; set; }

        [Inject("PlayerAvatarModel")]
        public PlayerInformationModel PlayerAvatarModel { get; set; }

        [Inject("OpponentAvatarModel")]
        public PlayerInformationModel OpponentAvatarModel { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        public override void Execute()
        {
            TablePowerUpsModel.Clear();
            TableModel.IsBetweenGames.Value = true;
			
            PlayerAvatarModel.TurnTimeLeft.Value = 0;
            OpponentAvatarModel.TurnTimeLeft.Value = 0;

            // In any state other than these two, only the model resets above take effect.
            if (AppStateModel.FSM.CurrentState == AppStates.PLAYING_GAME)
            {
                AppStateModel.FSM.ChangeState(AppTransitions.END_PLAY);
            }
            else if (AppStateModel.FSM.CurrentState == AppStates.CONNECTING_TO_TABLE)
            {
                // While connecting, the transition waits for the next state change and fires
                // END_PLAY only if that change lands in PLAYING_GAME.
                AppStateModel.ChangeStateSignal.AddListener(delayedEndMatch);
            }
        }

        private void delayedEndMatch(FSMStateChangedArgs<AppStates, AppTransitions> obj)
        {
            if (obj.CurrentState == AppStates.PLAYING_GAME)
            {
                AppStateModel.FSM.ChangeState(AppTransitions.END_PLAY);
            }
            // The handler removes itself after the first state change whatever the new state is,
            // so a later entry into PLAYING_GAME ends nothing.
            AppStateModel.ChangeStateSignal.RemoveListener(delayedEndMatch);
        }
    }
}
