/*
 * Enters ball-drag mode: it disables input, hides the drag indicator, sets the dragged flag and
 * switches the table state to Drag, all of which StopBallMoveCommand later reverses.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Shared
{
    public class StartBallMoveCommand : Command
    {
        [Inject]
        public InputEnabledModel InputEnabledModel { get; set; }

        [Inject]
        public DragModel DragModel { get; set; }

        [Inject]
        public TableModel TableModel { get; set; }

        public override void Execute()
        {
            InputEnabledModel.IsEnabled = false;
            DragModel.DisplayIndicator.Value = false;
            DragModel.IsBallBeingDragged.Value = true;
            TableModel.TableState = TableStates.Drag;
        }
    }
}
