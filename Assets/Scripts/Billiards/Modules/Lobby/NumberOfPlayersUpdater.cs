/*
 * Periodically refreshes game info through the player service. The refresh runs only while the app
 * is in the main lobby or cup table select and the message handler reports an authenticated
 * connection.
 */
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Models;
using DG.Tweening;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Billiards.App.Services;

namespace Assets.Scripts.Billiards.Modules.Lobby
{
    public class NumberOfPlayersUpdater : StrangeBehaviour
    {
        [Inject]
        public IPlayerService PlayerService { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public IMessageHandler MessageHandlerService { get; set; }

        protected override void Start()
        {
            base.Start();
   
            // The delayed call loops forever, so the first check runs 15 s after Start and then
            // again every 15 s. It is tagged with this component so that OnDestroy can kill it.
            DOVirtual.DelayedCall(15, UpdateNumberOfPlayers).SetLoops(-1).SetTarget(this);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            DOTween.Kill(this);
        }

        private void UpdateNumberOfPlayers()
        {
            // The state check runs first, and if either check fails that tick is simply skipped;
            // the next one comes 15 s later.
            if (CheckIfAppInDesiredState() && ConnectedToLogic())
                PlayerService.LoadGamesInfo();
        }

        private bool ConnectedToLogic()
        {
            // Only AUTHENTICATED counts as connected; every other status skips the refresh.
            if (MessageHandlerService.GetCurrentConnectionStatus() == Gamedesire.SGS.Applogic.ConnectionStatuses.AUTHENTICATED)
            {
                return true;
            }

            return false;
        }

        private bool CheckIfAppInDesiredState()
        {
            AppStates appState = AppStateModel.FSM.CurrentState;

            if (appState == AppStates.MAIN_LOBBY || appState == AppStates.CUP_TABLE_SELECT)
            {
                return true;
            }

            return false;
        }
    }
}
