/*
 * Reacts to a cancelled game by sending a cancelled matching event. It then moves the app state
 * machine to the lobby for challenge matches, or back to matching for every other match type.
 */
namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands {
	using Assets.Scripts.ActionPool.Analytics;
	using Assets.Scripts.ActionPool.Analytics.Helper;
	using Assets.Scripts.Billiards.App.Models;
	using strange.extensions.command.impl;

	public class OnGameCancelledCommand : Command {
		#region StrangeInjects

		[Inject]
		public AppStateModel AppStateModel { get; set; }

		[Inject]
		public AnalyticsEvents AnalyticsEvents { get; set; }

		[Inject]
		public TableConnectionModel TableConnectionModel { get; set; }
		#endregion

		public override void Execute() {
			this.AnalyticsEvents.SendMatchingStatusEvent(MatchingProgress.Cancelled);

			// The challenge command sets MatchType to Challenge when it prepares the table
			// connection.
			if (this.TableConnectionModel.MatchType == MatchTypes.Challenge) {
				this.AppStateModel.FSM.ChangeState(AppTransitions.GO_TO_LOBBY);
			} else {
				this.AppStateModel.FSM.ChangeState(AppTransitions.PROCEED_TO_MATCHING);
			}
		}
	}
}
