/*
 * Animates a cue on screen with DOTween. The root transform carries position and aim angle,
 * cuePivot slides along the cue axis for force and the strike, and cueYPivot shifts sideways for
 * the hit offset. IsNextToWhiteBall reports whether the cue rests at the white ball: it becomes
 * true only when PutCueNextToWhiteBall finishes, and false as soon as the cue retracts, shoots or
 * leaves the table. Each public method returns its tween so callers can chain it, as the shoot
 * sequence does.
 */
using System;
using Assets.Scripts.Billiards.App.Utils;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Billiards.Modules.Table.Balls;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Cue
{
    public class CueView : StrangeBehaviour
    {
        [SerializeField]
        private GameObject cuePivot;
        [SerializeField]
        private GameObject cueYPivot;
        /// <summary>
        /// Captured in Start after any narrow-screen shift; its z is the reference depth for both
        /// the on-table and off-table positions.
        /// </summary>
        private Vector3 startPosition;

        public NotifiableValue<bool> IsNextToWhiteBall { get; private set; }
        [Inject]
        public BallsSpawner BallsHolder { get; set; }
        [Inject("AimArea")]
        public GameObject TableHitArea { get; set; }
        [Inject]
        public ScreenDataModel ScreenDataModel { get; set; }

        private BallController whiteBall;

        public CueView()
            : base()
        {
            this.IsNextToWhiteBall = new NotifiableValue<bool>(false);
        }

        protected override void Start()
        {
            base.Start();

            this.MoveOutCuesIfNeeded();
            this.startPosition = this.transform.position;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// On narrow screens, pushes the cue two units further out along x on its own side;
        /// Mathf.Sign returns 1 for 0, so a cue at x 0 moves right.
        /// </summary>
        private void MoveOutCuesIfNeeded()
        {
            if (this.ScreenDataModel.ScreenWidthClassification == ScreenWidthClassification.NARROW)
            {
                float offset = 2 * Mathf.Sign(this.transform.position.x);
                this.transform.position = new Vector3(
                    this.transform.position.x + offset,
                    this.transform.position.y,
                    this.transform.position.z);
            }
        }

        /// <summary>
        /// On first use, looks up the child named White under the balls spawner and caches it.
        /// </summary>
        private BallController WhiteBall
        {
            get
            {
                if (this.whiteBall == null)
                {
                    this.whiteBall = this
                        .BallsHolder
                        .transform
                        .FindChild("White")
                        .GetComponent<BallController>();
                }

                return this.whiteBall;
            }
        }

        public Tween setForce(double force, float time = .1f)
        {
            // Force maps linearly to how far back the pivot sits: 0 gives local X -0.3, and 1
            // gives -1.1.
            return this.cuePivot.transform.DOLocalMoveX(-0.3f - (float)force * 0.8f, time);
        }

        public Tween setHitPosition(float hitX, float time = .1f)
        {
            // hitX 1 lowers the tip pivot by 0.15 units, and -1 raises it by 0.15.
            return this.cueYPivot.transform.DOLocalMoveY(-0.15f * hitX, time);
        }

        public Tween aimToAngle(double angle, float time = .3f)
        {
            // RotateMode.Fast takes the shortest way round, so a turn from 350 to 10 degrees
            // covers 20 degrees.
            return transform.DORotate(new Vector3(0, 0, (float)angle), time, RotateMode.Fast);
        }

        public Tween PutCueOffTheTable(float time = 0.5f)
        {
            // Returns to the start x and y, one unit deeper on z than the start position.
            var tweene = this.transform.DOLocalMove(
                new Vector3(this.startPosition.x, this.startPosition.y, this.startPosition.z + 1f),
                time);

            // Cleared at once rather than on completion, unlike the true set in
            // PutCueNextToWhiteBall.
            this.IsNextToWhiteBall.Value = false;

            return tweene;
        }

        public Tween PutCueNextToWhiteBall(float time = 0.5f)
        {
            var whiteBallPosition = this.WhiteBall.getViewPosition();
            // Kills every tween on the root transform first, including a running aimToAngle
            // rotation and a pending OnComplete from an earlier call, so callers must aim after
            // this call.
            this.transform.DOKill();
            return this.transform
                .DOLocalMove(new Vector3(whiteBallPosition.x, whiteBallPosition.y, this.startPosition.z - 1f), time)
                .OnComplete(() => { this.IsNextToWhiteBall.Value = true; });
            
        }

        public Tween ShootAnimation()
        {
            this.IsNextToWhiteBall.Value = false;
            // -0.27 lies just ahead of the zero-force rest at -0.3, so the pivot snaps forward in
            // 0.1 seconds as the strike.
            return this.cuePivot.transform.DOLocalMoveX(-0.27f, 0.1f);
        }

        public Tween RetractCue()
        {
            this.IsNextToWhiteBall.Value = false;
            transform.DOKill();
            var cueAxis = cuePivot.transform.right;
            var direction = new Vector2(cueAxis.x, cueAxis.y);
            direction.Normalize();
            // The ray starts 10 units behind the cue along its axis and runs 50 units, so it
            // crosses the aim area whichever part of it the cue is in. The cue then slides to the
            // first hit on that area.
            Vector2 origin = new Vector2(transform.position.x - direction.x * 10, transform.position.y - direction.y * 10);
            var raycastHits = Physics2D.RaycastAll(origin, direction, 50);
            foreach (var raycastHit in raycastHits)
            {
                if (raycastHit.collider.gameObject == TableHitArea.gameObject)
                {
                    return transform.DOMove(new Vector3(raycastHit.point.x, raycastHit.point.y, transform.position.z), 0.5f);
                }
            }
            // With no aim-area hit the cue stays where it is; a zero-distance tween is still
            // returned, so callers always get a Tween.
            return transform.DOMove(transform.position, 0.5f);
        }
    }
}
