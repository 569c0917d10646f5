/*
 * Two small login-flow commands: one clears the friends and gamestate player models, and the other
 * runs the one-shot callback that the login command left in LoginModel for when the first
 * gamestate arrives.
 */
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using DG.Tweening;

namespace Assets.Scripts.Billiards.App.Commands.LoginCommands
{
    internal class CleanupModelsCommand : strange.extensions.command.impl.Command
    {
        [Inject] public PlayerFriendsModel PlayerFriendsModel { get; set; }
        [Inject] public PlayerGamestateModel PlayerGamestateModel { get; set; }

        public CleanupModelsCommand()
        {
            
        }

        public override void Execute()
        {
            PlayerFriendsModel.CleanUpModel();
            PlayerGamestateModel.CleanUpModel();
        }
    }

    public class FirstGamestateLoadedCommand : strange.extensions.command.impl.Command
    {
        [Inject] public Models.LoginModel LoginModel { get; set; }

        public FirstGamestateLoadedCommand()
        {
            
        }

        public override void Execute()
        {
            // The handler is cleared after it runs, so LoginFlowFinished is raised once per login
            // and later gamestate loads do nothing here. A null handler is skipped.
            if (LoginModel.OnPlayerGamestateRetrievedHandler != null)
            {
                LoginModel.OnPlayerGamestateRetrievedHandler();
                LoginModel.OnPlayerGamestateRetrievedHandler = null;
            }
        }
    }
}
