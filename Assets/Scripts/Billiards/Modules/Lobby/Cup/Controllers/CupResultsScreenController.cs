/*
 * Reports the player's tournament progress to analytics when the cup results screen starts.
 */
using Assets.Scripts.ActionPool.Analytics.Helper;
using Assets.Scripts.Billiards.App.Analytics.Signals;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using strange.extensions.injector.api;

namespace Assets.Scripts.Billiards.Modules.Lobby.Cup.Controllers
{
    public class CupResultsScreenController : StrangeBehaviour
    {
        [Inject]
        public GameResultsModel GameResultsModel { get; set; }

        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }

        [Inject]
        public TournamentProgressSignal TournamentProgressSignal { get; set; }
        
        protected override void Start()
        {
            base.Start();

            SendAnalyticsEvent();
        }

        private void SendAnalyticsEvent()
        {
            // Sends Won when GameResultsModel marks the player as the winner and Eliminated
            // otherwise, so each results screen produces one event from its single Start.
            TournamentProgressSignal.Dispatch(GameResultsModel.PlayerResultsModel.IsWinner ? TournamentProgress.Won : TournamentProgress.Eliminated);
        }
    }
}
