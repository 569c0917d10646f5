/*
 * Reacts to app state machine changes. Every open window is closed when the new state is
 * CONNECTING_TO_TABLE or TUTORIAL, and other states are ignored.
 */
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Signals;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class OnConnectingToTableCommand:Command
    {
		[Inject]
		public FSMStateChangedArgs<AppStates, AppTransitions> FSMStateChanged{ get; set; }
		
		[Inject]
		public CloseAllWindowsSignal CloseAllWindowsSignal{ get; set; }

        public override void Execute()
        {
            // Only CurrentState is checked, so the transition that led here does not matter.
            if (FSMStateChanged.CurrentState == AppStates.CONNECTING_TO_TABLE || FSMStateChanged.CurrentState == AppStates.TUTORIAL)
            {
                CloseAllWindowsSignal.Dispatch();
            }
        }
    }
}
