/*
 * Leaves the lobby by firing the GO_BACK transition on the app state machine.
 */
using Assets.Scripts.Billiards.App.Models;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Lobby.Commands
{
	public class LobbyGoBackCommand : Command
	{
		[Inject]
		public AppStateModel AppStateModel { get; set; }

		public override void Execute ()
		{
			AppStateModel.FSM.ChangeState(AppTransitions.GO_BACK);
		}
	}
}
