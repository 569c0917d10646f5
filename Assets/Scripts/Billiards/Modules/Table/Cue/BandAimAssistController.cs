/*
 * Follows the same pattern as the ball aim helper, but for shots whose ghost ball meets a cushion.
 * The band collision signal positions and shows the helper, Update hides it whenever the gate
 * fails, and aim-assist changes toggle it. Listeners are added in StartAfterPool and removed in
 * OnReturnToPool, so they are live only while the object is out of the pool.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Cue
{
    using Assets.Scripts.Common.Helpers;
    using UnityEngine;
    using Assets.Scripts.Billiards.Modules.Table.Model;
    using Assets.Scripts.Billiards.Modules.Table.Signals;
    using Assets.Scripts.Billiards.Modules.Table.PowerUp;

    public class BandAimAssistController : StrangeBehaviour, IPoolableBehaviour
    {
        [SerializeField]
        private bool needsPowerUp;

        [Inject]
        public TablePowerUpsModel PowersModel { get; set; }
        [Inject]
        public AimAssistModel AimAssistModel { get; set; }
        [Inject]
        public GhostBandCollidedSignal GhostBandCollided { get; set; }
        [Inject]
        public GhostBallView GhostBallView { get; set; }
        [Inject]
        public RullerModel RullerModel { get; set; }

        private IAimAsist aimAsist;

        protected override void Awake()
        {
            base.Awake();

            aimAsist = GetComponent<IAimAsist>();
        }

        public void StartAfterPool()
        {
            this.GhostBandCollided.AddListener(this.OnGhostBandCollided);
            this.AimAssistModel.AimAssistChanged += onAimAssistChanged;

            // This hides on any mismatch, while isActive below is looser, so with the laser sight
            // on and needsPowerUp false the helper starts hidden until a band collision or model
            // change shows it.
            if ((bool)PowersModel.LaserSightActive != needsPowerUp)
            {
                this.aimAsist.hide();
            }
        }

        public void OnReturnToPool()
        {
            this.GhostBandCollided.RemoveListener(this.OnGhostBandCollided);
            this.AimAssistModel.AimAssistChanged -= onAimAssistChanged;
        }

        private void OnGhostBandCollided(GhostBallView ghostBallView, RaycastHit2D obj)
        {
            if (isActive())
            {
                this.aimAsist.calculateAimPosition(ghostBallView, obj);
                this.aimAsist.show();
            }
        }

        void Update()
        {
            if (!isActive())
            {
                this.aimAsist.hide();
            }
        }

        /// <summary>
        /// The power-up clause reduces to !needsPowerUp || LaserSightActive: an instance that does
        /// not need the power-up is active whatever the laser sight state, unlike the exact match
        /// used for balls. No move-validity check applies here.
        /// </summary>
        private bool isActive()
        {
            return AimAssistModel.AimAssistIsOn
                && GhostBallView.HasHitBand
                && RullerModel.IsEnabled
                && (!needsPowerUp || (needsPowerUp && (bool)PowersModel.LaserSightActive));
        }

        private void onAimAssistChanged()
        {
            if (isActive())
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
