/*
 * Concedes the current game. The concede is always sent to the table service. Only when the
 * INSTANT_CONCEDE feature is available does the command also disconnect from the table, disconnect
 * the cup service if it is connected, and return to the lobby.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Logic.Models;
using Assets.Scripts.Billiards.Modules.Table.Services;
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.Modules.Cup;
using Gamedesire.SGS.Applogic;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Shared
{
    public class ConcedeCommand : Command
    {
        [Inject]
        public TableService TableService { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

		[Inject]
		public CupService CupService { get; set; }

		[Inject]
		public LogicConnectionStatusModel LogicConnectionStatusModel { get; set; }

		[Inject]
		public FeaturesAvailabilityModel FeaturesAvailabilityModel { get; set; }

        public override void Execute()
        {
            TableService.SendPlayerConcede(0);
			if (!FeaturesAvailabilityModel.IsFeatureAvailable(FeatureType.INSTANT_CONCEDE))
			{
				return;
			}

			TableService.Disconnect();
            // The cup service is disconnected only when its status is neither NOT_INITIALIZED nor
            // DISCONNECTED, so a connection that was never opened or is already closed is left
            // alone.
            if (LogicConnectionStatusModel.TournamentServiceConnectionStatus != SimpleConnectionStatuses.NOT_INITIALIZED &&
                LogicConnectionStatusModel.TournamentServiceConnectionStatus != SimpleConnectionStatuses.DISCONNECTED)
            {
                CupService.Disconnect();
            }
            AppStateModel.FSM.ChangeState(AppTransitions.GO_TO_LOBBY);            
        }
	}
}
