/*
 * Advances the physics engine by one SimulateStep call per frame while the table is in the
 * Simulation state. It also calls PhysicsEngine.TempFunction on the frame the space key is
 * released.
 */
namespace Assets.Scripts.Billiards.Modules.Table
{
    using Assets.Scripts.Billiards.Modules.Table.Model;
    using Assets.Scripts.Common.Helpers;
    using UnityEngine;

    public class SimulationUpdater : StrangeBehaviour
    {
        [Inject]
        public PhysicsEngine PhysicsEngine { get; set; }

        [Inject]
        public TableModel TableModel { get; set; }

        public void Update()
        {
            
            if (TableModel.TableState == TableStates.Simulation)
            {
                PhysicsEngine.SimulateStep();
            }

            if (UnityEngine.Input.GetKeyUp(KeyCode.Space))
            {
                PhysicsEngine.TempFunction();
            }
        }
    }
}
