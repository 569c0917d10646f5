/*
 * Sets the match type from the state the app FSM just entered: MATCHING_PLAYERS gives Regular,
 * MATCHING_FRIENDS Challenge and MATCHING_CUP_PLAYERS Tournament.
 */
using strange.extensions.command.impl;

using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.ActionPool.Analytics.Helper;


namespace Assets.Scripts.Billiards.Modules.Lobby.Commands
{
	public class SetMatchTypeCommand : Command
	{
		[Inject]
		public FSMStateChangedArgs<AppStates, AppTransitions> stateChangedData { get; set; }

		[Inject]
		public TableConnectionModel TableConnectionModel { get; set; }

		public override void Execute()
		{
			// Any other state leaves the previous MatchType untouched, e.g. entering MAIN_LOBBY
			// changes nothing.
			if (stateChangedData.CurrentState == AppStates.MATCHING_PLAYERS)
			{
				TableConnectionModel.MatchType = MatchTypes.Regular;
			}
			else if (stateChangedData.CurrentState == AppStates.MATCHING_FRIENDS)
			{
				TableConnectionModel.MatchType = MatchTypes.Challenge;
			}
			else if (stateChangedData.CurrentState == AppStates.MATCHING_CUP_PLAYERS)
			{
				TableConnectionModel.MatchType = MatchTypes.Tournament;
			}

		}
	}
}
