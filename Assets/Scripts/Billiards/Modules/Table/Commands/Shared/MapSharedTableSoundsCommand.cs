/*
 * Wires the table's shared sound effects by subscribing to the collision, after-shoot, power-up
 * and table-start signals; each listener plays a sound through SoundSystem when its signal fires.
 * The listeners are never removed here, so running this command more than once adds duplicate
 * listeners and each sound then plays once per run.
 */
using Assets.Scripts.ActionPool.PowerUp;
using Assets.Scripts.Billiards.App;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.PowerUp;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Billiards.Modules.Table.SignalsData;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Shared
{
    public class MapSharedTableSoundsCommand : Command
    {
        [Inject]
        public GameplayCueModel CueModel { get; set; }

        [Inject]
        public PhysicsEngine PhysicsEngine { get; set; }

        [Inject]
        public SoundSystem SoundSystem { get; set; }

        [Inject]
        public BallColidedSignal BallColidedSignal { get; set; }

        [Inject]
        public AfterShootSignal AfterShootSignal { get; set; }

        [Inject]
        public PowerUpUsedSignal PowerUpUsed { get; set; }
        
        [Inject]
        public TableStartSignal TableStartSignal { get; set; }

        public override void Execute()
        {
            //ball colided sound
            BallColidedSignal.AddListener((collisionData) =>
            {
                // Only ball, band and pocket collisions have a sound; any other collision type
                // falls through the switch silently.
                switch (collisionData.CollisionType)
                {
                    case CollisionTypes.Ball:
                        SoundSystem.PlayHitBallSound(collisionData.Ball);
                        break;
                    case CollisionTypes.Band:
                        SoundSystem.PlayHitBandSound(collisionData.Ball);
                        break;
                    case CollisionTypes.Pocket:
                        SoundSystem.PlayBallSunkSound(collisionData.Ball);
                        break;
                }
            });

            //after shoot ball
            AfterShootSignal.AddListener(() =>
            {
                // The strike sound uses the ball at index 0 of PhysicsEngine.Balls and the cue
                // force, and the low-time sound is stopped once a shot is taken.
                SoundSystem.PlayStrikeCueSound(PhysicsEngine.Balls[0], (float)CueModel.Force);
                SoundSystem.StopLowTimeSound();
            });

            //power up used 
            PowerUpUsed.AddListener((usedPowerUp) =>
            {
                // The STAINS power-up plays its own splash sound; every other power-up shares the
                // activation sound.
                if (usedPowerUp.PowerUpId == PowerUpType.STAINS)
                {
                    SoundSystem.PlaySound("pu_splash");
                }
                else
                {
                    SoundSystem.PlaySound("power_activate");
                }
            });

            TableStartSignal.AddListener(() => {
                SoundSystem.PlaySound("game_start");
            });
        }
    }
}
