/*
 * Turns the cue model's aim into a strike in the physics engine, marks the table as animating the
 * cue, and dispatches the resulting strike parameter string.
 */
using System;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Shared
{
    public class MakeShootCommand : Command
    {
        [Inject]
        public GameplayCueModel CueModel { get; set; }

        [Inject]
        public TableModel TableModel { get; set; }

        [Inject]
        public ShootSignal ShootSignal { get; set; }

        [Inject]
        public PhysicsEngine PhysicsEngine { get; set; }

        public override void Execute()
        {
            // HitX and HitY must lie within the unit circle. With HitX 0.6 and HitY 0 this is
            // sqrt(1 - 0.36) = 0.8, so a force of 10 gives a compensate value of 8. Outside the
            // circle Math.Sqrt returns NaN.
            float sinShootAngle = (float)Math.Sqrt(1 - (double)CueModel.HitX * CueModel.HitX - (double)CueModel.HitY * CueModel.HitY);

            double compensateValue = (CueModel.Force.Value * sinShootAngle);

            string strikeParams = PhysicsEngine.Strike(CueModel.Alpha * -1, CueModel.Angle, CueModel.HitX * -1, CueModel.HitY * -1, compensateValue, (double)CueModel.Force, 1);
            TableModel.TableState = TableStates.CueAnimation;
            ShootSignal.Dispatch(strikeParams);
        }
    }
}
