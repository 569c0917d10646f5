/*
 * Handlers for the pre-matching buttons. Each plays the click sound, closes every window and then
 * moves the app state machine: PROCEED_TO_MATCHING to play, BEGIN_TRAINING to train.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.ActionPool.PreMatching
{
    public class PreMatchingStartButton : StrangeBehaviour
    {

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public CloseAllWindowsSignal CloseAllWindowsSignal { get; set; }

        [Inject]
        public PlayButtonClickSoundSignal PlayButtonClickSoundSignal { get; set; }


        public void OnClick()
        {
            PlayButtonClickSoundSignal.Dispatch();
            // Windows close before the state change.
            CloseAllWindowsSignal.Dispatch();
            AppStateModel.FSM.ChangeState(AppTransitions.PROCEED_TO_MATCHING);
        }

        public void OnStartTraining()
        {
            PlayButtonClickSoundSignal.Dispatch();
            CloseAllWindowsSignal.Dispatch();
            AppStateModel.FSM.ChangeState(AppTransitions.BEGIN_TRAINING);
        }
    }
}
