/*
 * Turns ball dragging on for a teleport while the table's teleport flag is set, plays a particle
 * effect, and turns everything off when the flag clears. It follows the flag's changes between
 * StartAfterPool and OnReturnToPool. Each activation also registers one-shot listeners so that the
 * next shot or timeout clears the flag.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using PoolPhysics.Vectors;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.PowerUp
{
    public class TeleportController : StrangeBehaviour, IPoolableBehaviour
    {
        [SerializeField]
        private ParticleSystem teleportAnimation;

        [Inject]
        public TablePowerUpsModel PowersModel { get; set; }

        [Inject]
        public DragModel DragModel { get; set; }

        [Inject]
        public AfterShootSignal AfterShootSignal { get; set; }

        [Inject]
        public TimeoutSignal TimeoutSignal { get; set; }

        public void StartAfterPool()
        {
            PowersModel.TeleportActive.ValueChanged += onPowerUpActiveChanged;
        }

        public void OnReturnToPool()
        {
            PowersModel.TeleportActive.ValueChanged -= onPowerUpActiveChanged;
        }

        private void onPowerUpActiveChanged()
        {
            if (PowersModel.TeleportActive)
            {
                teleportAnimation.Play();

                DragModel.DisplayIndicator.Value = true;
                DragModel.CanDrag.Value = true;

                // Whichever comes first, the shot or the timeout, sets the flag to false, and that
                // runs the else branch below.
                AfterShootSignal.AddOnce(() =>
                {
                    PowersModel.TeleportActive.Value = false;
                });
                TimeoutSignal.AddOnce(() =>
                {
                    PowersModel.TeleportActive.Value = false;
                });
            }
            else
            {
                teleportAnimation.Stop();
                // Clear removes particles already emitted, which Stop alone leaves in place to
                // finish.
                teleportAnimation.Clear();
                DragModel.DisplayIndicator.Value = false;
                DragModel.CanDrag.Value = false;
            }
        }
    }
}
