/*
 * Drives one player's avatar during a game; isUser decides whether it is the local user's or the
 * opponent's. It slides the avatar between its starting height and 400 units above it as the turn
 * changes, and forwards concede and hide signals to the actions view. In the playing state it
 * counts down a remaining-time value each frame. It dispatches LowTimeSignal for the user once per
 * drop below five seconds, and TimeoutSignal when time runs out.
 */
using System;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.PlayerProfile;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;


namespace Assets.Scripts.ActionPool.Player.Avatar
{
    public class GameplayAvatarController : StrangeBehaviour
    {
        [SerializeField]
        private GameplayAvatarActionsViewController GameplayAvatarActionsViewController;

        [SerializeField]
        private bool isUser;

        /// <summary>
        /// In milliseconds, matching the TotalMilliseconds subtracted in Update; 5000 is five
        /// seconds.
        /// </summary>
        private const float LOW_TIME_THRESHOLD = 5000;

        [Inject]
        public TimeoutSignal TimeoutSignal { get; set; }

        [Inject]
        public OpenPlayerProfileSignal OpenPlayerProfileSignal { get; set; }

        [Inject]
        public LowTimeSignal LowTimeSignal { get; set; }

        [Inject]
        public PlayerConcedeSignal PlayerConcede { get; set; }

        [Inject]
        public RematchSuccededSignal RematchSuccededSignal { get; set; }

        [Inject]
        public HideConcedeSignal HideConcedeMarkFromAvatar { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public TableModel TableModel { get; set; }

        private float actuallTime;

        private DateTime lastTime;

        private float startingLocalY;

        /// <summary>
        /// Starts true, so nothing fires until the time has first been seen above the threshold.
        /// </summary>
        private bool lowTimeDistpatched = true;


        protected void Start()
        {
            base.Start();
            PlayerConcede.AddListener(OnConcede);
            HideConcedeMarkFromAvatar.AddListener(OnHideConcedeMark);
            RematchSuccededSignal.AddListener(OnRematchSucceded);
            TableModel.PlayerTurnID.ParametrizedValueChanged += onTurnChanged;
            startingLocalY = transform.localPosition.y;

            // A zero-delay tween call places the avatar on a later tween update rather than inside
            // Start.
            DOVirtual.DelayedCall(0, () =>
            {
                onTurnChanged(TableModel.PlayerTurnID);
            });
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Hides the concede mark on teardown. Each removal below is guarded in case its
            // injected reference is null.
            OnHideConcedeMark();

            if (HideConcedeMarkFromAvatar != null)
            {
                HideConcedeMarkFromAvatar.RemoveListener(OnHideConcedeMark);
            }

            if (RematchSuccededSignal != null)
            {
                RematchSuccededSignal.RemoveListener(OnRematchSucceded);
            }

            if (PlayerConcede != null)
            {
                PlayerConcede.RemoveListener(OnConcede);
            }

            if(TableModel != null)
            {
                TableModel.PlayerTurnID.ParametrizedValueChanged -= onTurnChanged;
            }
        }

        private void onTurnChanged(NotifiableValue<int> obj)
        {
            // True when the turn belongs to this avatar's side: the user's avatar on the user's
            // turn, or the opponent's avatar on the opponent's turn. That avatar rests at its
            // starting height and the other is raised.
            bool shouldntMove = TableModel.IsMyTurn() && isUser || (!TableModel.IsMyTurn() && !isUser);
            if (shouldntMove)
            {
                transform.DOLocalMoveY(startingLocalY, 0.5f);
            }
            else
            {
                transform.DOLocalMoveY(startingLocalY + 400, 0.5f);
            }
        }

        private void OnRematchSucceded()
        {
            OnHideConcedeMark();
        }

        private void OnHideConcedeMark()
        {
            GameplayAvatarActionsViewController.HideConcedeMark();
        }

        private void OnConcede(bool player)
        {
            if (player == isUser)
            {
                ShowConcedeMark();
            }
        }

        private void ShowConcedeMark()
        {
            GameplayAvatarActionsViewController.ShowConcedeMark();
        }

        void Update()
        {
            if (AppStateModel.FSM.CurrentState == AppStates.PLAYING_GAME)
            {
                if (actuallTime > 0)
                {
                    // Elapsed wall-clock time since the previous frame. lastTime is refreshed
                    // every frame even outside the playing state, so the first counted frame
                    // subtracts only one frame's time.
                    var timeSpan = DateTime.Now - lastTime;
                    actuallTime -= (float) timeSpan.TotalMilliseconds;

                    // Example: at 5200 ms the flag is cleared. When a later frame drops the time
                    // to 4990, the user's avatar dispatches LowTimeSignal once and sets the flag
                    // again. It fires again only if the time rises back above 5000 first.
                    if (actuallTime > LOW_TIME_THRESHOLD)
                    {
                        lowTimeDistpatched = false;
                    }
                    else if (!lowTimeDistpatched && isUser)
                    {
                        LowTimeSignal.Dispatch();
                        lowTimeDistpatched = true;
                    }


                    if (actuallTime <= 0)
                    {
                        Timeout();
                    }
                }
            }

            lastTime = DateTime.Now;
        }

        private void Timeout()
        {
            TimeoutSignal.Dispatch();
        }
    }
}
