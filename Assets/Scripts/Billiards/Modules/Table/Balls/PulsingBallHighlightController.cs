/*
 * Emits a radial wave effect around a ball once a second, while the ghost-ball model says a move
 * on that ball is valid and no simulation is running. Play reschedules itself through a one-second
 * DOTween delayed call targeted at this component, so the loop runs until DOTween.Kill(this) in
 * OnDestroy stops it. The simulation start and stop signals toggle a flag that pauses the waves
 * during a shot without stopping the timer.
 */
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.Table.Controller;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Tutorial;
using Assets.Scripts.Common;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;
using Assets.Scripts.Billiards.Modules.Table.Signals;

namespace Assets.Scripts.Billiards.Modules.Table.Balls
{
	public class PulsingBallHighlightController : StrangeBehaviour, IPoolableBehaviour
	{
		[Inject]
		public IGhostBallWrong GhostBallWrongModel { get; set; }

		[Inject]
		public SimulationStartSignal SimulationStartSignal { get; set; }

		[Inject]
		public SimulationStopSignal SimulationEndedSignal { get; set; }

		public GameObject BallObject;
		public BallModel BallModel;

		private bool simulationStarted;

        protected override void Start()
        {
            base.Start();

			Play();
			simulationStarted = false;

			SimulationStartSignal.AddListener(OnSimulationStarted);
			SimulationEndedSignal.AddListener(OnSimulationEnded);
        }

        protected override void OnDestroy()
        {
			SimulationStartSignal.RemoveListener(OnSimulationStarted);
			SimulationEndedSignal.RemoveListener(OnSimulationEnded);

            DOTween.Kill(this, false);
			base.OnDestroy();
        }

        void OnSimulationStarted()
        {
			simulationStarted = true;
        }

        void OnSimulationEnded()
        {
			simulationStarted = false;
        }

        void Play()
		{
			// The next call is scheduled before the check, so the loop keeps ticking even on
			// seconds when no wave is made.
			DOVirtual.DelayedCall(1f, Play).SetTarget(this);

			if (GhostBallWrongModel.IsMoveValid(BallModel) &&
				simulationStarted == false)
            {
            	GameObject wave = Instantiate(Resources.Load<GameObject>("Prefabs/Table/Tutorial/RadialWave"));
            	// The wave shares the ball's parent and copies its local position with z set to
            	// -1, so it starts at the ball but does not follow it.
            	wave.transform.SetParent(BallObject.transform.parent);

            	Vector3 posi = BallObject.transform.localPosition;
            	posi.z = -1;
            	wave.transform.localPosition = posi;

            	RadialWave radialWave = wave.GetComponent<RadialWave>();
            	radialWave.EndScale = 0.3f;
            }
		}

        #region IPoolableBehaviour implementation

        public void StartAfterPool()
        {
        }

        public void OnReturnToPool()
        {
            Destroy(gameObject);
        }

        #endregion
    }
}
