/*
 * Shows the power-shot sprites and boosts the white ball while the table's power-shot flag is on,
 * and restores normal ball power when the simulation stops. StartAfterPool subscribes to the flag
 * and the stop signal and matches visibility to the flag's current value. OnReturnToPool removes
 * both handlers, so the two calls must bracket each pooled use or the handlers stack up. Turning
 * the flag off only hides the sprites here; the ball's power goes back to 1 on the next simulation
 * stop.
 */
using System.Linq;
using Assets.Scripts.Billiards.Modules.Table.Balls;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using PoolPhysics.Balls;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.PowerUp
{
    public class PowerShotController : StrangeBehaviour, IPoolableBehaviour
    {
        [Inject]
        public TablePowerUpsModel PowersModel { get; set; }

        [Inject]
        public GameplayCueModel CueModel { get; set; }

        [Inject("AllBalls")]
        public BallsCollection AllBalls { get; set; }

        [Inject]
        public SimulationStopSignal SimulationStopSignal { get; set; }

        public void StartAfterPool()
        {
            PowersModel.PowerShotActive.ValueChanged += onPowerUpActiveChanged;
            SimulationStopSignal.AddListener(OnSimulationStopSignal);

            setVisibilityOn(PowersModel.PowerShotActive);
        }

        public void OnReturnToPool()
        {
            PowersModel.PowerShotActive.ValueChanged -= onPowerUpActiveChanged;
            SimulationStopSignal.RemoveListener(OnSimulationStopSignal);
        }

        private void onPowerUpActiveChanged()
        {
            // A disabled component only hides its sprites, even when the flag is on.
            if (enabled && PowersModel.PowerShotActive)
            {
                setVisibilityOn(true);

                CueModel.Force.Value = 0.0;

                // Every white ball gets the bonus power that TablePowerUpsModel reads from the
                // power-up's "power" parameter, or 1 if it has none.
                foreach (var ball in AllBalls.Balls.Where(x => x.Model.BallType == BallType.WHITE))
                {
                    ball.Model.Power = PowersModel.PowerShotBonusPower;
                }
            }
            else
            {
                setVisibilityOn(false);
            }
        }

        private void OnSimulationStopSignal()
        {
            foreach (var ball in AllBalls.Balls.Where(x => x.Model.BallType == BallType.WHITE))
            {
                ball.Model.Power = 1;
            }
        }

        private void setVisibilityOn(bool value)
        {
            var childs = GetComponentsInChildren<SpriteRenderer>();

            foreach (var child in childs)
            {
                child.enabled = value;
            }
        }
    }
}
