/*
 * Swaps the lobby's middle panel to the prefab that matches the app state: login, main list,
 * matchmaking or cup. Each swap plays the old instance's out-animations and waits 0.3 s. It then
 * instantiates the new prefab under this transform with in-animations and destroys the old
 * instance 0.5 s later. Start chooses the first content, delayed 0.45 s when returning from
 * GAME_RESULTS or TRAINING, and later swaps follow the FSM StateChanged event. Entering the main
 * lobby also re-enables the back button.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Animations;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using Assets.Scripts.Billiards.Modules.Lobby.Animations;

using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby
{
    public class LobbyMiddleController : StrangeBehaviour
    {
        [Inject]
        public IInjector Injector { get; set; }
        [Inject]
        public AppStateModel AppStateModel { get; set; }
        [Inject]
        public SetBackButtonStateSignal SetBackButtonState { get; set; }

        /// <summary>
        /// Content prefab shown in the LOGIN state.
        /// </summary>
        [SerializeField] private GameObject fbLoginState;
        /// <summary>
        /// Content prefab shown in MAIN_LOBBY.
        /// </summary>
        [SerializeField] private GameObject mainListPrefab;
        /// <summary>
        /// Shared by MATCHING_PLAYERS and MATCHING_FRIENDS; each entry still creates a fresh
        /// instance.
        /// </summary>
        [SerializeField] private GameObject matchmakingPrefab;
        [SerializeField] private InOutAnimation animateButtons;
        /// <summary>
        /// Content prefab shown in MATCHING_CUP_PLAYERS.
        /// </summary>
        [SerializeField] private GameObject cupPrefab;

        /// <summary>
        /// The instance now shown. It is null until the first content is added, which makes
        /// ReplaceContent add content directly without an out-animation.
        /// </summary>
        private GameObject currentList;

        protected override void Start()
        {
            base.Start();

            if (AppStateModel.FSM.PreviousState == AppStates.GAME_RESULTS || AppStateModel.FSM.PreviousState == AppStates.TRAINING)
            {
                // This delayed call has no target, so DOTween.Kill(this) in ReplaceContent does
                // not cancel it.
                DOVirtual.DelayedCall(0.45f, () =>setProperContent(AppStateModel.FSM.PreviousState, AppStateModel.FSM.CurrentState,true));
            }
            else
            {
                setProperContent(AppStateModel.FSM.PreviousState, AppStateModel.FSM.CurrentState,true);
            }
            AppStateModel.FSM.StateChanged += onStateChanged;
        }

        protected override void OnDestroy()
        {
            AppStateModel.FSM.StateChanged -= onStateChanged;
            base.OnDestroy();
        }

        private void onStateChanged(object sender, FSMStateChangedArgs<AppStates, AppTransitions> e)
        {
            setProperContent(e.PreviousState, e.CurrentState);
        }

        /// <summary>
        /// States not handled here leave the current content in place; initial is true only for the
        /// call from Start.
        /// </summary>
        private void setProperContent(AppStates previousState, AppStates currentState, bool initial = false)
        {
            if (currentState == AppStates.LOGIN)
            {
                // Outside the first setup, the login content is not rebuilt if the state was
                // already LOGIN before.
                if (initial || AppStateModel.FSM.PreviousState != AppStates.LOGIN)
                {
                    ReplaceContent(fbLoginState);
                }
            }
            if (currentState == AppStates.MAIN_LOBBY)
            {
                // Re-enables the back button through SetBackButtonStateSignal before the list
                // appears.
                SetBackButtonInteractableState(true);
                ReplaceContent(mainListPrefab);

            }
            if (currentState== AppStates.MATCHING_PLAYERS)
            {
                ReplaceContent(matchmakingPrefab);
            }
            if (currentState == AppStates.MATCHING_FRIENDS)
            {
                ReplaceContent(matchmakingPrefab);
            }
            if (currentState == AppStates.MATCHING_CUP_PLAYERS)
            {
                ReplaceContent(cupPrefab);
            }
        }

        private void removeCurrentContent()
        {
            CloseContentAnimation(currentList);
        }

        private void addNewCurrentContent(GameObject prefab)
        {
            currentList = GameObjectHelper.InstantiateWithSubPrefabs(prefab,Injector);
            // Passing false as worldPositionStays keeps the prefab's local layout relative to this
            // transform.
            currentList.transform.SetParent(transform,false);
            OpenContentAnimation(currentList);
        }

        private void OpenContentAnimation(GameObject currentContent)
        {
            // GetComponentsInChildren skips inactive objects by default, so only active IAnimation
            // components play in, each over 0.3 s.
            var animations = currentContent.GetComponentsInChildren<IAnimation>();

            foreach (var anim in animations)
            {
                anim.AnimationIn(0.3f);
            }
        }

        private void CloseContentAnimation(GameObject currentContent)
        {
            // Plays out over the same 0.3 s that ReplaceContent waits before adding the next
            // content.
            var animations = currentContent.GetComponentsInChildren<IAnimation>();

            foreach (var anim in animations)
            {
                anim.AnimationOut(0.3f);
            }
        }

        /// <summary>
        /// Example: going from MAIN_LOBBY to MATCHING_PLAYERS plays the list out for 0.3 s, then
        /// the matchmaking content appears, and the list is destroyed 0.5 s after that.
        /// </summary>
        private void ReplaceContent(GameObject prefab)
        {
            if (currentList != null)
            {
                removeCurrentContent();
                // Killing the tweens before scheduling means rapid state changes leave only the
                // latest pending replacement.
                DOTween.Kill(this);
                DOVirtual.DelayedCall(0.3f, () => delayedDestory(prefab)).SetTarget(this);
            }
            else
            {
                addNewCurrentContent(prefab);
            }
        }

        private void delayedDestory(GameObject prefab)
        {
            // currentList still refers to the old instance here; Destroy is scheduled on it before
            // addNewCurrentContent reassigns the field.
            Destroy(currentList, 0.5f);
            addNewCurrentContent(prefab);
        }

        private void SetBackButtonInteractableState(bool interactable)
        {
			// Only interactable is set on the value object before dispatch.
			var bStateVO = new ButtonStateVO();
			bStateVO.interactable = interactable;
            SetBackButtonState.Dispatch(bStateVO);
        }

    }
}
