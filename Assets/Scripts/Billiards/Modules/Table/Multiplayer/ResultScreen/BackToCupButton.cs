/*
 * Click handler that moves the app state machine along its back-to-cup transition.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.ResultScreen
{
	public class BackToCupButton : StrangeBehaviour
    {
        public BackToCupButton()
        {

        }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        public void OnClick()
        {
            AppStateModel.FSM.ChangeState(AppTransitions.BACK_TO_CUP);
        }
    }
}
