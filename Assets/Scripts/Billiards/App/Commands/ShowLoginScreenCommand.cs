/*
 * Returns the app to the login screen by firing the LOGOUT transition on the app state machine.
 */
using Assets.Scripts.Billiards.App.Commands;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class ShowLoginScreenCommand : Command
    {
        [Inject]
        public AppStateModel AppStateModel{ get; set; }

        public override void Execute()
        {
            AppStateModel.FSM.ChangeState(AppTransitions.LOGOUT);
        }
    }
}
