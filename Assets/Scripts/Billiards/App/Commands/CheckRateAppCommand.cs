/*
 * Decides whether to open the rate-the-app window and, if so, dispatches OpenRateAppWindowSignal
 * after a one-second DOTween delay. There are two independent triggers, and each is remembered in
 * PlayerPrefs so that it fires at most once per install. A static flag limits the window to one
 * showing per app run. In the editor, both PlayerPrefs flags are reset on every execution, so the
 * triggers can fire again there.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using UnityEngine;
using strange.extensions.command.impl;
using DG.Tweening;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class CheckRateAppCommand : Command
    {
        private const string showOnNthSession = "FIVE_SESSION_RATE";
        private const string showAfterXGames = "X_GAMES_RATE";

        private int ShowOnNthSession = 5;
        private int ShowAfterXGames = 15;

        /// <summary>
        /// This is static, so it carries over between command instances for the life of the
        /// process.
        /// </summary>
        private static bool alreadyShown = false;

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public OpenRateAppWindowSignal OpenRateAppWindowSignal { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        public override void Execute()
        {
            if (Application.isEditor)
            {
                PlayerPrefs.SetInt(showOnNthSession, 0);
                PlayerPrefs.SetInt(showAfterXGames, 0);
            }
            if (shouldShow())
            {
                alreadyShown = true;
                DOVirtual.DelayedCall(1f, () =>
                {
                    OpenRateAppWindowSignal.Dispatch();
                });
            }
        }

        private bool shouldShow()
        {
            if (alreadyShown)
            {
                return false;
            }

            // The session trigger fires only when the use count equals exactly 5, so if that
            // session is missed it never fires.
            if (PlayerPrefs.GetInt(showOnNthSession, 0) == 0 && PlayerGamestateModel.PlayerGameplayModel.UseCount == ShowOnNthSession)
            {
                PlayerPrefs.SetInt(showOnNthSession, 1);
                return true;
            }

            var gamesPlayed = PlayerGamestateModel.GameStatisticsModel.GamesPlayed;

            // The games trigger fires only in the main lobby with 15 to 20 games played,
            // inclusive; at 21 or more games it can no longer fire.
            if (PlayerPrefs.GetInt(showAfterXGames, 0) == 0 && AppStateModel.FSM.CurrentState == AppStates.MAIN_LOBBY && gamesPlayed >= ShowAfterXGames && gamesPlayed <= ShowAfterXGames + 5)
            {
                PlayerPrefs.SetInt(showAfterXGames, 1);
                return true;
            }

            return false;
        }
    }
}
