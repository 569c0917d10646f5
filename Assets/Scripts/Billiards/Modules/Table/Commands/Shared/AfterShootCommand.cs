/*
 * Runs after a shot is taken. It clears the cue's aim and force, switches off laser sight and
 * power shot, hides the drag indicator and disables input. Then it starts the physics simulation
 * and signals the end of the move.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.PowerUp;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using DG.Tweening;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Shared
{
    public class AfterShootCommand : Command
    {
        [Inject]
        public MoveEndSignal MoveEnd { get; set; }

        [Inject]
        public TableModel TableModel { get; set; }

        [Inject]
        public InputEnabledModel InputEnabledModel { get; set; }

        [Inject]
        public GameplayCueModel CueModel { get; set; }

        [Inject]
        public PhysicsEngine PhysicsEngine { get; set; }

        [Inject]
        public DragModel DragModel { get; set; }
        
        [Inject]
        public TablePowerUpsModel PowerUpModel { get; set; }

        [Inject]
        public App.SoundSystem SoundSystem { get; set; }

        public override void Execute()
        {
			CueModel.DesiredX.Value = 0;
			CueModel.DesiredY.Value = 0;
			CueModel.Force.Value = 0;
			CueModel.Angle = 0;
			
			PowerUpModel.LaserSightActive.Value = false;
			PowerUpModel.PowerShotActive.Value = false;

            DragModel.DisplayIndicator.Value = DragModel.CanDrag.Value = false;

            InputEnabledModel.IsEnabled = false;
            // Simulation is set before StartSimulation, so EnableInputCommand will not re-enable
            // input while the balls are moving.
            TableModel.TableState = TableStates.Simulation;

            PhysicsEngine.StartSimulation();
            // MoveEnd is dispatched right after the simulation starts, not when it finishes.
            MoveEnd.Dispatch();
        }
    }
}
