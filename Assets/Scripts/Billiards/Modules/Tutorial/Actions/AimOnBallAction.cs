/*
 * A tutorial step that completes once the player's aim settles on a given ball and the touch is
 * released without shooting. Perform publishes the target id to the tutorial model and subscribes
 * to ghost ball, cushion, touch and simulation signals. A ghost ball hit on the target that lasts
 * 0.1 s fades the indicator and sets canFinishedStep, a cushion hit withdraws it, and the next
 * touch up then finishes the step. Starting a shot arms a one-time stop handler that fails the
 * step, and both outcomes run Cleanup to unsubscribe and clear the model.
 */
using Assets.Scripts.Billiards.Modules.Table.Balls;
using Assets.Scripts.Billiards.Modules.Table.Cue;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using strange.extensions.signal.impl;
using UnityEngine;
using DG.Tweening;
using Assets.Scripts.Billiards.Modules.Tutorial;

namespace Assets.Scripts.Billiards.Modules.Tutorial.Actions
{
    public class AimOnBallAction : ATutorialAction
    {
        [Inject] public GhostBallCollidedSignal GhostBallCollided { get; set; }

        [Inject] public GhostBandCollidedSignal GhostBandCollided { get; set; }

        [Inject] public SimulationStartSignal SimulationStartSignal { get; set; }

        [Inject] public SimulationStopSignal SimulationStopSignal { get; set; }

        [Inject] public ITableTutorialModel TableTutorialModel { get; set; }

        private int ballId;
        private Signal touchUpSignal;
        private Signal touchDownSignal;
        private HierarchyTinter indicatorTinter;
        private bool isSimulationStarted;
        /// <summary>
        /// Starts true, so a target hit before the first release only sets canFinishedStep and does
        /// not finish the step.
        /// </summary>
        private bool isAiming = true;
        /// <summary>
        /// Set by a settled hit on the target before any shot; it is cleared only by a cushion hit.
        /// </summary>
        private bool canFinishedStep;
        /// <summary>
        /// The pending debounced collision check; it is killed when a newer ball hit or any cushion
        /// hit arrives.
        /// </summary>
        private Tween onGhostBallCollided;

        private readonly Color FADE_OUT_COLOR = new Color(1, 1, 1, 0);

        public AimOnBallAction(
            Signal onTouchUpSignal,
            Signal onTouchDownSignal,
            int ballToWatch,
            GameObject indicator)
        {
            touchUpSignal = onTouchUpSignal;
            touchDownSignal = onTouchDownSignal;
            ballId = ballToWatch;
            indicatorTinter = indicator.GetComponent<HierarchyTinter>();
            // The indicator starts invisible, and Perform fades it in.
            indicatorTinter.RawTint = FADE_OUT_COLOR;
        }

        public override void Perform()
        {
            TableTutorialModel.CurrentBallToPot = ballId;
            SimulationStartSignal.AddListener(OnSimulationStart);
            GhostBallCollided.AddListener(OnGhostBallCollided);
            GhostBandCollided.AddListener(OnGhostBandCollided);
            touchUpSignal.AddListener(OnTouchUp);
            touchDownSignal.AddListener(OnTouchDown);
            indicatorTinter.RawTint = FADE_OUT_COLOR;
            TweenIndicatorColorTo(Color.white);
        }

        private void OnGhostBallCollided(GhostBallView ghostBallView, RaycastHit2D hit)
        {
            if (onGhostBallCollided != null && !onGhostBallCollided.IsComplete())
                onGhostBallCollided.Kill();

            // Collisions are debounced by 0.1 s: a newer hit kills the pending check, so only the
            // latest hit, and only if it is not replaced within 0.1 s, is evaluated.
            onGhostBallCollided = DOVirtual.DelayedCall(0.1f, () =>
            {
                // The hit collider must carry a BallController, whose model id is compared with
                // the target.
                int collidedId = hit.collider.GetComponent<BallController>().Model.Id;

                if (collidedId == ballId)
                {
                    TweenIndicatorColorTo(FADE_OUT_COLOR);
                    if (!isSimulationStarted)
                        canFinishedStep = true;
                    // If the finger is already up, no later touch up will come to finish on, so
                    // the step completes here, raising Finished 0.1 s after Cleanup.
                    if (!isAiming && !isSimulationStarted)
                    {
                        Cleanup();
                        DOVirtual.DelayedCall(0.1f, () =>
                        {
                            Finished(this);
                        });
                    }
                }
                else
                {
                    // Aiming at another ball only shows the indicator again; canFinishedStep keeps
                    // its value.
                    TweenIndicatorColorTo(Color.white);
                }
            });
        }

        private void OnGhostBandCollided(GhostBallView ghostBallView, RaycastHit2D hit)
        {
            TweenIndicatorColorTo(Color.white);
            // Aiming at a cushion withdraws readiness and cancels any pending ball check.
            canFinishedStep = false;
            if (onGhostBallCollided != null && !onGhostBallCollided.IsComplete())
                onGhostBallCollided.Kill();
        }

        private void OnTouchUp()
        {
            // Releasing finishes at once if the aim had settled on the target; for example, touch
            // down, drag onto the ball, wait 0.1 s, then release.
            isAiming = false;
            if (canFinishedStep)
            {
                Cleanup();
                Finished(this);
            }
        }

        private void OnTouchDown()
        {
            isAiming = true;
        }

        private void Cleanup()
        {
            SimulationStartSignal.RemoveListener(OnSimulationStart);
            SimulationStopSignal.RemoveListener(OnSimulationStop);
            GhostBallCollided.RemoveListener(OnGhostBallCollided);
            GhostBandCollided.RemoveListener(OnGhostBandCollided);
            touchUpSignal.RemoveListener(OnTouchUp);
            // isSimulationStarted is reset so that a later Perform on the same instance starts
            // without a shot recorded.
            TableTutorialModel.Clear();
            isSimulationStarted = false;
        }

        private void OnSimulationStart()
        {
            isSimulationStarted = true;
            // AddOnce makes only the first simulation stop after this start fail the step, since a
            // shot was taken.
            SimulationStopSignal.AddOnce(OnSimulationStop);
        }

        private void OnSimulationStop()
        {
            Cleanup();
            Failed(this);
        }

        private void TweenIndicatorColorTo(Color color)
        {
            DOTween.To(
                () => indicatorTinter.RawTint,
                (Color x) => indicatorTinter.RawTint = x,
                color,
                0.3f);
        }
    }
}
