/*
 * A command that shows the first-time lobby tip once. In the main lobby it checks a PlayerPrefs
 * flag and any pending daily or warm-up bonus. When neither applies, it stores the flag and
 * dispatches FirstTimeLobbySeenSignal after a short delay.
 */
using DG.Tweening;
using UnityEngine;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;

namespace Assets.Scripts.Billiards.Modules.Lobby.Commands
{
    public class CheckFirstTimeLobbySeenCommand : strange.extensions.command.impl.Command
    {
        /// <summary>
        /// The PlayerPrefs key, stored as int 1 once the lobby has been seen.
        /// </summary>
        public const string FIRST_TIME_LOBBY_SEEN_PROPERTY = "tutorial_settings_tooltip_seen";

        #region Dependencies

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public FirstTimeLobbySeenSignal FirstTimeLobbySeenSignal { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public DailyBonusModel DailyBonusModel { get; set; }

        #endregion

        public override void Execute()
        {
            if (CheckCorrectState())
            {
                CheckAndSetFirstTimeLobbySeen();
            }
        }

        private bool CheckCorrectState()
        {
            AppStates appState = AppStateModel.FSM.CurrentState;
            if (appState != AppStates.MAIN_LOBBY)
            {
                return false;
            }
            return true;
        }

        private void CheckAndSetFirstTimeLobbySeen()
        {
            // && binds tighter than ||, so the command stops if the flag is already 1, or if a
            // bonus is waiting. In the bonus case the flag stays unset, and a later run can still
            // show the tip.
            if (PlayerPrefs.HasKey(FIRST_TIME_LOBBY_SEEN_PROPERTY) && PlayerPrefs.GetInt(FIRST_TIME_LOBBY_SEEN_PROPERTY) == 1
                || CheckBonusesToShow())
            {
                return;
            }
            
            // The flag is saved before the delayed dispatch, so the tip is not repeated even if
            // the signal never fires.
            PlayerPrefs.SetInt(FIRST_TIME_LOBBY_SEEN_PROPERTY, 1);
            // DOTween waits 0.3 seconds, then calls Dispatch.
            DOVirtual.DelayedCall(0.3f, FirstTimeLobbySeenSignal.Dispatch);
        }

        private bool CheckBonusesToShow()
        {
            return DailyBonusModel.HasBonusToCollect || PlayerGamestateModel.PlayerGamestate.ExtrasModel.ShouldShowWarmupBonus;
        }
    }
}
