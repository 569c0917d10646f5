/*
 * Once injection completes, announces its own GameObject as the new scene through
 * ChangeSceneSignal, which carries that object and a flag.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.signal.impl;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;

namespace Assets.Scripts.Billiards.App.SceneAnimationManager
{
    public class ChangeContentController : StrangeBehaviour
    {
        [Inject]
        public ChangeSceneSignal ChangeContentSignal { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        public ChangeContentController()
        {
        }

        [PostConstruct]
        public void Init()
        {
            // The flag asks for an instant switch when the app has just left the game results
            // state.
            var showImmediately = AppStateModel.FSM.PreviousState == AppStates.GAME_RESULTS;
            ChangeContentSignal.Dispatch(gameObject, showImmediately);
        }
    }

    public class ChangeSceneSignal : Signal<GameObject, bool>
    {
    }
}
