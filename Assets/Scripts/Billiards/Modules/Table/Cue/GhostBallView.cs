/*
 * Finds where the ghost ball would land by sweeping a circle along the active cue's direction each
 * frame. On the first hit on a ball or cushion that is not the white ball and whose position falls
 * inside the shrunken aim area, it moves there, records the target in HitBall or HitBand, and
 * dispatches the matching collided signal; otherwise both targets are cleared. The aim-assist
 * controllers rely on those signals and on HasHitBall, HasHitBand and IsHidden. GhostBallUpdated
 * fires after every refresh that runs.
 */
using System;
using Assets.Scripts.Billiards.Modules.Table.Balls;
using Assets.Scripts.Billiards.Modules.Table.Controller;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Cue
{
    public class GhostBallView : StrangeBehaviour, IBindable
    {
        public event Action GhostBallUpdated;

        [SerializeField]
        private CircleCollider2D circleCollider;

        /// <summary>
        /// Maximum length of the circle sweep, in world units.
        /// </summary>
        [SerializeField]
        private float distance = 50;

        [Inject]
        public AimingController AimArea { get; set; }
        [Inject]
        public GhostBallCollidedSignal GhostBallCollided { get; set; }
        [Inject]
        public GhostBandCollidedSignal GhostBandCollided { get; set; }
        [Inject]
        public TableModel TableModel { get; set; }

        public CircleCollider2D Collider
        {
            get
            {
                return this.circleCollider;
            }
        }
        /// <summary>
        /// Hidden means that neither a ball nor a band was hit on the last refresh.
        /// </summary>
        public bool IsHidden
        {
            get
            {
                return !(this.HasHitBall || this.HasHitBand);
            }
        }

        public BallController HitBall { get; set; }
        public BandController HitBand { get; set; }
        public bool HasHitBall
        {
            get
            {
                return this.HitBall != null;
            }
        }
        public bool HasHitBand
        {
            get
            {
                return this.HitBand != null;
            }
        }

        private void Update()
        {
            if (RefreshGhostBallPosition() && this.GhostBallUpdated != null)
            {
                this.GhostBallUpdated();
            }
        }

        public bool RefreshGhostBallPosition()
        {
            if (TableModel.ActuallCue)
            {
                var cue = TableModel.ActuallCue;
                // World radius of the collider, using only the x scale, times a fixed factor of
                // 1.387.
                float radius = this.circleCollider.radius * this.circleCollider.transform.lossyScale.x
                                * 1.387f;

                var direction = (Vector2)cue.transform.right;
                direction.Normalize();
                // The sweep starts 0.005 units ahead of the cue's position along the aim
                // direction.
                var origin = new Vector2(cue.transform.position.x, cue.transform.position.y) + direction * 0.005f;
                var raycastHits = Physics2D.CircleCastAll(
                    origin,
                    radius,
                    direction,
                    this.distance);

                var aimAreaLimits = AimArea.GetComponent<BoxCollider2D>().bounds;
                // Expand with negative sizes shrinks the area by the radius on each side in x and
                // y, so a centre too close to the rail is rejected. z grows by 5 so that depth
                // never decides the test.
                aimAreaLimits.Expand(new Vector3(-radius * 2f, -radius * 2f, 5));

                foreach (var raycastHit in raycastHits)
                {
                    var bandController = raycastHit.collider.GetComponent<BandController>();
                    var ballController = raycastHit.collider.GetComponent<BallController>();
                    if (ballController || bandController)
                    {
                        // Hits on the white ball itself are skipped.
                        if (raycastHit.collider.GetComponent<WhiteBallController>() == null)
                        {
                            // The centroid is the circle's centre at contact, which is where the
                            // ghost ball sits. The move happens before the containment test, so a
                            // rejected hit still leaves the ghost ball there while the loop tries
                            // later hits.
                            transform.position = new Vector3(raycastHit.centroid.x, raycastHit.centroid.y, transform.position.z);

                            if (aimAreaLimits.Contains(
                                new Vector3(transform.position.x, transform.position.y, aimAreaLimits.center.z)))
                            {
                                if (ballController)
                                {
                                    this.HitBall = ballController;
                                    this.HitBand = null;
                                    this.GhostBallCollided.Dispatch(this, raycastHit);
                                }
                                else if (bandController)
                                {
                                    this.HitBall = null;
                                    this.HitBand = bandController;
                                    this.GhostBandCollided.Dispatch(this, raycastHit);
                                }
                                // Returns on the first accepted hit, so later hits along the sweep
                                // are ignored.
                                return true;
                            }
                        }
                    }
                }
                // With no accepted hit, both targets are cleared but true is still returned, so
                // GhostBallUpdated fires and listeners see IsHidden true.
                this.HitBand = null;
                this.HitBall = null;
                return true;
            }
            // False only when there is no active cue, the one case in which Update skips
            // GhostBallUpdated.
            return false;
        }
    }
}
