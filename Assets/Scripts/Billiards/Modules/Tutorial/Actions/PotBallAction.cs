/*
 * A tutorial step that waits for the player to pot a given ball. Perform records the ball
 * positions and cue Alpha, publishes the target to the tutorial model, ties the indicator's
 * opacity to cue force until the first shot, and listens for the simulation stopping. When the
 * simulation stops, the step finishes if the target ball is under the table; otherwise it restores
 * the recorded setup and fails, so the step can be tried again from the same layout.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.PracticeHistory;
using Assets.Scripts.Billiards.Modules.Tutorial;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Tutorial.Actions
{
    public class PotBallAction : ATutorialAction
    {
        [Inject]
        public Billiards.Modules.Table.Signals.SimulationStopSignal SimulationStopSignal { get; set; }

        [Inject]
        public Billiards.Modules.Table.Signals.SimulationStartSignal SimulationStartSignal { get; set; }

        [Inject]
        public PhysicsEngine PhysicsEngine { get; set; }

        [Inject]
        public ITableTutorialModel TableTutorialModel { get; set; }

        [Inject]
        public GameplayCueModel CueModel { get; set; }

        [Inject]
        public Billiards.Modules.Table.Signals.GhostBallCollidedSignal GhostBallCollided { get; set; }

        [Inject]
        public Billiards.Modules.Table.Signals.GhostBandCollidedSignal GhostBandCollided { get; set; }

        [Inject]
        public Billiards.Modules.Table.Signals.ShootSignal ShootSignal { get; set; }

        private int ballId;
        /// <summary>
        /// A single snapshot that each Perform overwrites, so a failed attempt restores the table
        /// as it was when that attempt began.
        /// </summary>
        private HistoryData startingTableSetupData;
        private HierarchyTinter indicatorTinter;
        private bool shotWasDone;
        private const float INDICATOR_FORCE_FADE_THRESHOLD = 0.1f;
        private readonly Color FADE_OUT_COLOR = new Color(1, 1, 1, 0);

        public PotBallAction(int ballIdToWatch, GameObject indicator)
        {
            ballId = ballIdToWatch;
            startingTableSetupData = new HistoryData();
            indicatorTinter = indicator.GetComponent<HierarchyTinter>();
            indicatorTinter.RawTint = FADE_OUT_COLOR;
        }

        public override void Perform()
        {
            shotWasDone = false;
            TableTutorialModel.CurrentBallToPot = ballId;
            startingTableSetupData.tableDescription = PhysicsEngine.GetBallPositions();
            startingTableSetupData.Alpha = CueModel.Alpha;
            CueModel.Force.ValueChanged += OnCueForceChanged;
            SimulationStopSignal.AddListener(OnSimulationStop);
            // AddOnce means only the first shot after Perform fades the indicator and stops force
            // from driving its opacity.
            ShootSignal.AddOnce(OnShoot);
            indicatorTinter.RawTint = FADE_OUT_COLOR;
            TweenIndicatorTo(Color.white);
        }

        private void OnSimulationStop()
        {
            // The ball is looked up in PhysicsEngine.Balls by its id, so the id must be a valid
            // index there.
            if (PhysicsEngine.Balls[ballId].IsUnderTable)
            {
                Stop();
                Finished(this);
            }
            else
            {
                Stop();
                TableTutorialModel.SetupTable(startingTableSetupData);
                Failed(this);
            }
        }

        private void OnCueForceChanged()
        {
            if (!shotWasDone)
                SetIndicatorAlpha();
        }

        private void SetIndicatorAlpha()
        {
            // Opacity falls as force rises: a force of 0.05 gives alpha 1, 0.08 gives 0.25, and
            // 0.1 or more gives 0; a force of 0 gives infinity, which clamps to 1.
            float alpha = ((INDICATOR_FORCE_FADE_THRESHOLD / (float)CueModel.Force.Value) - 1);
            alpha = Mathf.Clamp01(alpha);
            indicatorTinter.RawTint = new Color(1, 1, 1, alpha);
        }

        private void OnShoot(string shotParams)
        {
            TweenIndicatorTo(FADE_OUT_COLOR);
            shotWasDone = true;
        }

        private void TweenIndicatorTo(Color color)
        {
            DOTween.To(
                () => indicatorTinter.RawTint,
                (Color x) => indicatorTinter.RawTint = x,
                color,
                0.5f);
        }

        /// <summary>
        /// Detaches the force and stop handlers so that later changes and simulations no longer
        /// reach this step, and clears the tutorial model.
        /// </summary>
        private void Stop()
        {
            SimulationStopSignal.RemoveListener(OnSimulationStop);
            CueModel.Force.ValueChanged -= OnCueForceChanged;
            TableTutorialModel.Clear();
            DOTween.Kill(this);
        }
    }
}
