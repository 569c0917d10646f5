/*
 * Drives the IInOutAnimation on the same object from the app's state machine. Start subscribes to
 * ChangeStateSignal. On each change, UpdateAnimationState checks whether
 * AppStateModel.FSM.CurrentState is in the appStates list and plays the in or out animation at
 * fast speed. The list comes from the inspector and can grow through AddAppState. Start itself
 * doesn't call UpdateAnimationState, so nothing animates until the next state change or an
 * explicit call.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Components
{
    /// <summary>
    /// Animates the element beside it (its IInOutAnimation) in while the app is in one of its states, out otherwise;
    /// again on each state change.
    /// </summary>
    public class AppStateAnimationController : StrangeBehaviour
    {
        [SerializeField]
        private List<AppStates> appStates = new List<AppStates>();

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public ChangeStateSignal ChangeStateSignal { get; set; }

        protected override void Start()
        {
            base.Start();
            ChangeStateSignal.AddListener(OnStateChanged);
        }

        protected override void OnDestroy()
        {
            // The listener is not removed when the signal was never injected.
            if (ChangeStateSignal != null)
                ChangeStateSignal.RemoveListener(OnStateChanged);
            base.OnDestroy();
        }

        public bool HasState(AppStates state)
        {
            return appStates.Contains(state);
        }

        public void AddAppState(AppStates state)
        {
            if (!HasState(state))
                appStates.Add(state);
        }

        public void UpdateAnimationState()
        {
            var animation = GetComponent<IInOutAnimation>();
            if (HasState(AppStateModel.FSM.CurrentState))
                animation.AnimateIn(WindowAnimationModel.AnimationSpeed.Fast);
            else
                animation.AnimateOut(WindowAnimationModel.AnimationSpeed.Fast);
        }

        /// <summary>
        /// The args are not read; the current state is taken from the model instead.
        /// </summary>
        private void OnStateChanged(FSMStateChangedArgs<AppStates, AppTransitions> args)
        {
            UpdateAnimationState();
        }
    }
}
