/*
 * Ends ball dragging by returning the table to Move, clearing the dragged flag and restoring the
 * indicator from CanDrag.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using DG.Tweening;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Shared
{
    public class StopBallMoveCommand : Command
    {
        [Inject]
        public TableModel TableModel { get; set; }

        [Inject]
        public InputEnabledModel InputEnabledModel { get; set; }

        [Inject]
        public DragModel DragModel { get; set; }

        public override void Execute()
        {
            TableModel.TableState = TableStates.Move;
            DragModel.IsBallBeingDragged.Value = false;
            DragModel.DisplayIndicator.Value = DragModel.CanDrag.Value;
            // Input comes back 0.5 seconds later, and only if it is the local player's turn at
            // that moment; the delayed call is not cancelled if the state changes in the meantime.
            DOVirtual.DelayedCall(0.5f, () => 
            {
                InputEnabledModel.IsEnabled = TableModel.IsMyTurn();
            });
        }
    }
}
