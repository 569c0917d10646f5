/*
 * Unity component that reads its sibling components in Start and waits for
 * BeginCollectDailyBonusSignal. For a normal day, control passes from the collect request to
 * ParseProgressiveBonusCollectedResponse. Its signal then drives a camera tween, the reward signal
 * and, after five seconds, the hide and close signals. DailyBonusAnimationModel moves from
 * PLAYING_COLLECT to DONE along this path. Tweens are given this component as their target, so
 * OnDestroy can kill them together.
 */
namespace Assets.Scripts.Billiards.Modules.DailyBonus
{
    using Assets.Scripts.Billiards.App.Analytics.Event;
    using Assets.Scripts.Billiards.App.Analytics.Service;
    using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
    using Assets.Scripts.Billiards.App.Signals;
    using Assets.Scripts.Billiards.App.WindowManager;
    using Assets.Scripts.Common.Helpers;
    using DailyBonus.Models;
    using DG.Tweening;

    using UnityEngine;

    /// <summary>
    /// Runs the collect flow for the active day. Special and mega days open the suitcase screen.
    /// Normal days request collection, centre the camera on that day's ticket, play the
    /// reward, then close the window.
    /// </summary>
    public class DailyBonusCollectController : StrangeBehaviour
    {
        /// <summary>
        /// If left unassigned, centring is skipped, and the flow stops with the state still at
        /// PLAYING_COLLECT.
        /// </summary>
        [SerializeField]
        private Camera camera;
        /// <summary>
        /// Length of the camera move, in seconds.
        /// </summary>
        private const float CENTER_ANIMATION_DURATION = 0.5f;

        /// <summary>
        /// Indexed by ActiveDay, the same index used for DailyBonusModel.DailyBonusDays.
        /// </summary>
        private System.Collections.Generic.List<GameObject> ticketsList;
        private DailyBonusInputController inputController;
        private DailyBonusScrollController scrollController;
        /// <summary>
        /// Its bounds limit how far along x the camera may be moved.
        /// </summary>
        private BoxCollider2D boxCollider;

        [Inject]
        public DailyBonusModel DailyBonusModel { get; set; }

        [Inject]
        public DailyBonusAnimationModel DailyBonusAnimationModel { get; set; }

        [Inject]
        public BeginCollectDailyBonusSignal BeginCollectDailyBonusSignal { get; set; }

        [Inject]
        public CloseTopWindowSignal CloseTopWindowSignal { get; set; }

        [Inject]
        public ShowDailyBonusSuitcaseScreenSignal ShowDailyBonusSuitcaseScreenSignal { get; set; }

        [Inject]
        public PlayNormalDailyBonusRewardSignal PlayNormalDailyBonusRewardSignal { get; set; }

        [Inject]
        public ProgressiveBonusCollectedSignal ProgressiveBonusCollectedSignal { get; set; }

        [Inject]
        public CollectProgressiveBonusSignal CollectProgressiveBonusSignal { get; set; }

        [Inject]
        public HideDailyBonusTicketsSignal HideDailyBonusTicketsSignal { get; set; }

        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }

        [Inject]
        public AnalyticsService AnalyticsService { get; set; }

        protected override void Start ()
        {
            base.Start ();

            // These components must sit on the same GameObject, and GetComponent returns null for
            // any that are missing.
            ticketsList = GetComponent<DailyBonusTicketsList> ().Tickets;
            scrollController = GetComponent<DailyBonusScrollController> ();
            inputController = GetComponent<DailyBonusInputController> ();
            boxCollider = GetComponent<BoxCollider2D> ();

            BeginCollectDailyBonusSignal.AddListener (OnCollectBonusBegin);
        }

        protected override void OnDestroy ()
        {
            // Kills, without completing them, tweens targeted at this component, so their
            // OnComplete callbacks do not run after destruction.
            DOTween.Kill (this, false);

            // The null check lets teardown go on when the signal property was never set.
            if (BeginCollectDailyBonusSignal != null) {
                BeginCollectDailyBonusSignal.RemoveListener (OnCollectBonusBegin);
            }

            base.OnDestroy ();
        }

        private void OnCollectBonusBegin ()
        {
            // The collected-response command clears this flag, so a second begin signal after
            // collecting returns here.
            if (!DailyBonusModel.HasBonusToCollect) {
                return;
            }

            // Special and mega days turn input fully off and open the suitcase screen after 0.3 s.
            // Normal days lock only scrolling and request the collection.
            if (DailyBonusModel.DailyBonusDays [DailyBonusModel.ActiveDay].Type != DailyBonusDayType.NORMAL) {
                DisableInput ();

                DOVirtual.DelayedCall (0.3f, () => {
                    ShowDailyBonusSuitcaseScreenSignal.Dispatch ();
                });
            } else {
                DisableScroll ();

                // The listener is registered before the request goes out and is removed after its
                // first call.
                ProgressiveBonusCollectedSignal.AddOnce (OnProgressiveBonusCollected);
                CollectProgressiveBonusSignal.Dispatch ();
            }
        }

        private void OnProgressiveBonusCollected (System.Collections.Generic.List<IDailyBonusReward> rewards)
        {
            DailyBonusAnimationModel.AnimationState = DailyBonusAnimationState.PLAYING_COLLECT;
            CenterCameraOnActiveElement ();
        }

        private void CenterCameraOnActiveElement ()
        {
            if (camera != null) {
                Transform target = ticketsList [DailyBonusModel.ActiveDay].transform;
                // The target's x is clamped into the collider's bounds. For example, with bounds 0
                // to 8, a ticket at x 12 moves the camera to 8 and a ticket at x 4 moves it to 4.
                // The camera's y and z are kept.
                float poixtionX = Mathf.Clamp(target.position.x, boxCollider.bounds.min.x, boxCollider.bounds.max.x); 
                Vector3 translation = new Vector3(poixtionX, camera.transform.position.y, camera.transform.position.z);

                // Setting the target to this ties the tween to the DOTween.Kill in OnDestroy.
                camera.transform.DOMove (translation, CENTER_ANIMATION_DURATION)
                    .SetEase(Ease.InOutSine)
                    .OnComplete (OnCameraCentered)
                    .SetTarget (this);
            }
        }

        private void OnCameraCentered ()
        {
            PlayNormalDailyBonusRewardSignal.Dispatch ();

            // The five-second delay leaves room for the reward animation. It is also targeted at
            // this component, so destruction cancels it.
            DOVirtual.DelayedCall (5f, SendHideTicketsSignal).SetTarget (this);
        }

        private void SendHideTicketsSignal()
        {
            // The tickets are hidden first, then the top window is closed. The state reaches DONE
            // only after both signals.
            HideDailyBonusTicketsSignal.Dispatch ();
            CloseTopWindowSignal.Dispatch ();

            DailyBonusAnimationModel.AnimationState = DailyBonusAnimationState.DONE;
        }

        /// <summary>
        /// Used on the suitcase path, where all input stops.
        /// </summary>
        private void DisableInput ()
        {
            inputController.IsEnabled = false;
        }

        /// <summary>
        /// Used on the normal path, where only scrolling is locked.
        /// </summary>
        private void DisableScroll ()
        {
            scrollController.IsScrollingEnabled = false;
        }
    }
}
