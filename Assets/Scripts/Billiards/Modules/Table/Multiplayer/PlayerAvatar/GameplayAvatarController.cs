/*
 * Controls one player's avatar in the match HUD. It takes a PlayerInformationModel through the
 * Model setter and mirrors that model's avatar texture and turn timer into GameplayAvatarView. It
 * also counts the turn time down itself to raise LowTimeSignal and TimeoutSignal. Turn changes
 * from TableModel slide the avatar to its starting height when its owner holds the turn, or 400
 * units above otherwise. Concede and rematch signals show or clear the concede mark and re-hook
 * the model listeners, and every listener added in Start is removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Common.Helpers;
using System;
using DG.Tweening;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Billiards.Modules.PlayerProfile;
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers;
using Assets.Scripts.Billiards.Modules.PlayerProfile.ComparisonTab;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation;


namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar
{
    public class GameplayAvatarController : StrangeBehaviour, PlayerInformation.ISetPlayerModel
    {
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

        /// <summary>
        /// Milliseconds of turn time left at or below which the low-time warning is raised.
        /// </summary>
        private const float LOW_TIME_THRESHOLD = 5000f;

        [SerializeField]
        private GameplayAvatarView PlayerAvatarView;

        /// <summary>
        /// Remaining turn time in milliseconds, counted down in Update from TurnTimeLeft.
        /// </summary>
        private float actuallTime;
        private DateTime lastTime;
        /// <summary>
        /// Starts true, so no warning is raised until the timer has first been seen above the
        /// threshold.
        /// </summary>
        private bool lowTimeDistpatched = true;
        private float startingLocalY;
        private PlayerInformationModel model;

        protected override void Start()
        {
            base.Start();
            PlayerConcede.AddListener(OnConcede);
            HideConcedeMarkFromAvatar.AddListener(OnHideConcedeMark);
            RematchSuccededSignal.AddListener(OnRematchSucceded);
            TableModel.PlayerTurnID.ParametrizedValueChanged += onTurnChanged;
            
            // Saved before any tween moves the avatar; it is the base for both turn positions.
            startingLocalY = transform.localPosition.y;
            //Calling Next Frame
            DG.Tweening.DOVirtual.DelayedCall(0, () =>
            {
                // Applies the position for the current turn owner from a zero-delay tween callback
                // rather than directly inside Start.
                onTurnChanged(TableModel.PlayerTurnID);
            });
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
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
            if (TableModel != null)
            {
                TableModel.PlayerTurnID.ParametrizedValueChanged -= onTurnChanged;
            }
            RemoveListener();
        }

        private void onTurnChanged(NotifiableValue<int> obj)
        {
            // True when this avatar belongs to whoever holds the turn: the player's avatar on the
            // player's turn, or the opponent's avatar on the other turn.
            bool isMyTurn = TableModel.IsMyTurn() && model.IsPlayer || !TableModel.IsMyTurn() && !model.IsPlayer;
            if (isMyTurn)
                transform.DOLocalMoveY(startingLocalY, 0.5f);
            else
                transform.DOLocalMoveY(startingLocalY + 400f, 0.5f);
        }

        private void OnRematchSucceded()
        {
            // Re-adds the model listeners after a rematch; any still attached come off first so
            // the handlers run once.
            OnHideConcedeMark();
            RemoveListener();
            AddListener();
        }

        private void OnHideConcedeMark()
        {
            PlayerAvatarView.HideConcedeMark();
        }

        private void OnConcede(bool player)
        {
            if (player == model.IsPlayer)
            {
                ShowConcedeMark();
            }
        }

        private void ShowConcedeMark()
        {
            PlayerAvatarView.ShowConcedeMark();
        }

        /// <summary>
        /// Swaps models: listeners come off the old model before the new one is stored. The avatar
        /// is then shown at once, or the empty picture if the model has no texture yet.
        /// </summary>
        public PlayerInformationModel Model
        {
            set
            {
                RemoveListener();
                model = value;
                AddListener();

                if (model.Avatar.Value != null)
                    SetAvatar();
                else
                    SetEmptyAvatar();
            }
        }

        private void AddListener()
        {
            model.Avatar.ValueChanged += SetAvatar;
            model.TurnTimeLeft.ValueChanged += SetTimer;
        }

        private void RemoveListener()
        {
            if (model != null)
            {
                model.Avatar.ValueChanged -= SetAvatar;
                model.TurnTimeLeft.ValueChanged -= SetTimer;
            }
        }

        private void SetAvatar()
        {
            PlayerAvatarView.SetAvatar(model.Avatar.Value);
        }

        private void SetEmptyAvatar()
        {
            PlayerAvatarView.SetAvatar(null);
        }

        private void SetTimer()
        {
            // Requires TableConfig to be set. The view's full turn length is taken from it before
            // the new time left is applied.
            PlayerAvatarView.TurnTime = TableModel.TableConfig.Value.TurnMiliseconds;
            actuallTime = model.TurnTimeLeft.Value;
            PlayerAvatarView.SetTimer(model.TurnTimeLeft.Value); 
            lastTime = DateTime.Now;
        }

        void Update()
        {
            // Only counts while the app is in the playing state. lastTime is refreshed every frame
            // regardless, so a resumed count subtracts just one frame's time.
            if (AppStateModel.FSM.CurrentState == AppStates.PLAYING_GAME && actuallTime > 0)
            {
                TimeSpan ts = DateTime.Now - lastTime;
                actuallTime -= (float)ts.TotalMilliseconds;

                // For example, 6000 ms left re-arms the warning. A frame later, at 4980 ms, the
                // player's own avatar dispatches LowTimeSignal once; the opponent's avatar never
                // does.
                if (actuallTime > LOW_TIME_THRESHOLD)
                    lowTimeDistpatched = false;
                else if (!lowTimeDistpatched && model.IsPlayer)
                {
                    LowTimeSignal.Dispatch();
                    lowTimeDistpatched = true;
                }
                // Timeout fires once, because the next frame fails the time-left check above.
                if (actuallTime <= 0)
                    Timeout();
            }
            lastTime = DateTime.Now;
        }
        
        private void Timeout()
        {
            TimeoutSignal.Dispatch();
        }

        public void OpenPlayerProfile()
        {
            // Opens the profile of this avatar's user on the comparison tab.
            OpenPlayerProfileSignal.Dispatch(model.UserID.Value, PROFIL_TAB_TYPE.Comparision);
        }
    }
}
