/*
 * Shows the cup winner screen once the app has left gameplay and any window animation has
 * finished. Execute only subscribes to state changes. The first change to a state other than
 * PLAYING_GAME, CONNECTING_TO_TABLE or GAME_RESULTS swaps that listener for one on the
 * window-animation flag. The first notification that reports the flag as false then unsubscribes
 * and opens the screen. Each handler removes itself, so the screen opens at most once per Execute.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.Cup.Commands
{
    public class ShowCupWinnerScreenCommand : Command
    {
        [Inject]
        public ShowWindowSignal ShowWindowSignal { get; set; }

        [Inject]
        public IInjector Injector { get; set; }

        [Inject]
        public ChangeStateSignal ChangeStateSignal { get; set; }

        [Inject]
        public WindowAnimationModel WindowAnimationModel { get; set; }

        public override void Execute()
        {
            ChangeStateSignal.AddListener(OnAppStateChanged);
        }

        private void OnAppStateChanged(FSMStateChangedArgs<AppStates, AppTransitions> states)
        {
            if (states.CurrentState != AppStates.PLAYING_GAME && states.CurrentState != AppStates.CONNECTING_TO_TABLE && states.CurrentState != AppStates.GAME_RESULTS)
            {
                Debug.LogWarning("CUP APPSTATE");
                ChangeStateSignal.RemoveListener(OnAppStateChanged);
                WindowAnimationModel.IsAnimationPlay.ValueChanged += OnAnimationPlay;
            }
        }

        private void OnAnimationPlay()
        {
            Debug.LogWarning("CUP ANIMATION: " + WindowAnimationModel.IsAnimationPlay.Value);

            if (!WindowAnimationModel.IsAnimationPlay.Value)
            {
                WindowAnimationModel.IsAnimationPlay.ValueChanged -= OnAnimationPlay;
                ShowWinnerWindow();
            }
        }

        private void ShowWinnerWindow()
        {
            // The prefab is loaded from Resources, instantiated, and injected along with its
            // sub-prefabs before it is handed to the window manager.
            GameObject cupWinner = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Lobby/Cup/WinnerScreen/CupWinnerScreen"));
            cupWinner.InjectAndSpawnSubPrefabs(Injector);
            ShowWindowSignal.Dispatch(new WindowContentVO(cupWinner, false, Window.WINNER_SCREEN, true));
        }
    }
}
