/*
 * Turns player input back on only when it is the local player's turn and the table is not
 * simulating; otherwise IsEnabled is left as it was rather than set to false.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Shared
{
    public class EnableInputCommand : Command
    {
        [Inject]
        public InputEnabledModel InputEnabledModel { get; set; }

        [Inject]
        public TableModel TableModel { get; set; }

        public override void Execute()
        {
            if (TableModel.IsMyTurn() && TableModel.TableState != TableStates.Simulation)
            {
                InputEnabledModel.IsEnabled = true;
            }
        }
    }
}
