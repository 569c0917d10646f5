/*
 * Drives the aim helper that appears when the ghost ball is about to strike another ball. Between
 * StartAfterPool and OnReturnToPool it listens to the ghost-ball collision signal and to
 * aim-assist changes. A collision recalculates the helper's pose and shows it, and each frame
 * Update hides it again once the activation test fails. All three paths share one gate, IsActive,
 * which combines the aim-assist setting, the ruler, the laser-sight match and the move validity of
 * the ball being struck.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Cue
{
    using Assets.Scripts.Common.Helpers;
    using UnityEngine;
    using Assets.Scripts.Billiards.Modules.Table.Model;
    using Assets.Scripts.Billiards.Modules.Table.Signals;
    using Assets.Scripts.Billiards.Modules.Table.PowerUp;
    using Assets.Scripts.Common.MVCS;

    public class BallAimAssistController : StrangeBehaviour, IPoolableBehaviour
    {
        [SerializeField]
        private bool needsPowerUp=false;

        [Inject]
        public TablePowerUpsModel PowersModel { get; set; }
        [Inject]
        public AimAssistModel AimAssistModel { get; set; }
        [Inject]
        public GhostBallCollidedSignal GhostBallCollided { get; set; }
        [Inject]
        public GhostBallView GhostBallView { get; set; }
        [Inject]
        public RullerModel RullerModel { get; set; }
        [Inject]
        public IGhostBallWrong GhostBallWrongModel { get; set; }

        /// <summary>
        /// Sibling component on the same object, found once in Awake; every show, hide and aim
        /// calculation goes through it.
        /// </summary>
        private IAimAsist aimAsist;

        protected override void Awake()
        {
            base.Awake();

            this.aimAsist = this.GetComponent<IAimAsist>();
        }

        public void StartAfterPool()
        {
            this.GhostBallCollided.AddListener(this.OnGhostBallCollided);
            this.AimAssistModel.AimAssistChanged += OnAimAssistChanged;

            // Hides at once when the laser sight state does not match needsPowerUp, so a helper
            // for the other power-up state does not linger after leaving the pool. When the states
            // match, visibility is left to the next collision or change event.
            if ((bool)this.PowersModel.LaserSightActive != this.needsPowerUp)
            {
                this.aimAsist.hide();
            }
        }

        public void OnReturnToPool()
        {
            this.GhostBallCollided.RemoveListener(this.OnGhostBallCollided);
            this.AimAssistModel.AimAssistChanged -= OnAimAssistChanged;
        }

        /// <summary>
        /// The pose is recalculated only while active, so a hidden helper keeps its last pose.
        /// </summary>
        private void OnGhostBallCollided(GhostBallView ghostBallView, RaycastHit2D obj)
        {
            if (IsActive())
            {
                this.aimAsist.calculateAimPosition(ghostBallView, obj);
                this.aimAsist.show();
            }
        }

        /// <summary>
        /// Update only ever hides; showing waits for a collision signal or a model change, and the
        /// collision signal also carries the fresh position.
        /// </summary>
        void Update()
        {
            if (!IsActive())
            {
                this.aimAsist.hide();
            }
        }

        /// <summary>
        /// needsPowerUp must equal the laser sight flag exactly: an instance with false works only
        /// without the power-up, one with true only with it. HitBall is read only after HasHitBall
        /// confirms it is set, through &amp;&amp; short-circuiting.
        /// </summary>
        private bool IsActive()
        {
            return AimAssistModel.AimAssistIsOn
                && RullerModel.IsEnabled
                && needsPowerUp == (bool)PowersModel.LaserSightActive
                && GhostBallView.HasHitBall
                && this.GhostBallWrongModel.IsMoveValid(GhostBallView.HitBall.Model);
        }

        private void OnAimAssistChanged()
        {
            if (IsActive())
            {
                this.aimAsist.show();
            }
            else
            {
                this.aimAsist.hide();
            }
        }
    }
}
