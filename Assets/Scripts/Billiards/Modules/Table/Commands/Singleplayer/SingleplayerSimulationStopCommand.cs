/*
 * Readies the next singleplayer shot once the balls have stopped. A cue ball that fell under the
 * table is put back and the round counter advances. Control then returns in two delayed stages:
 * the cue and move start at 0.2 s, then table state, input and dragging at 0.7 s.
 */
using System.Linq;
using Assets.Scripts.Billiards.Modules.Table.Balls;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using DG.Tweening;
using PoolPhysics.Balls;
using strange.extensions.command.impl;
using UnityEngine;
using BallType = PoolPhysics.Balls.BallType;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Singleplayer
{
    public class SingleplayerSimulationStopCommand : Command
    {
       
        [Inject] 
        public MoveStartSignal MoveStart { get; set; }

        [Inject]
        public InputEnabledModel InputEnabledModel { get; set; }

        [Inject]
        public TableModel TableModel { get; set; }

        [Inject]
        public DragModel DragModel { get; set; }

        [Inject("Cue")]
        public GameObject Cue { get; set; }

        [Inject("AllBalls")]
        public BallsCollection BallsCollection { get; set; }

        public override void Execute()
        {
            // First throws if the collection holds no ball of type CUE.
            var cueBall = BallsCollection.Balls.First(x => x.Model.BallType == BallType.CUE);
            if (cueBall.Model.IsUnderTable)
            {
                cueBall.ReturnBallToTable(true);
            }
            TableModel.RoundId++;
            DOVirtual.DelayedCall(0.2f, () =>
            {
                // Unity reports a destroyed GameObject as null, so if the cue is gone when the
                // delay fires, both the controller re-enable and MoveStartSignal are skipped.
                if (Cue != null)
                {
                    Cue.GetComponent<Assets.Scripts.Billiards.Modules.Table.Cue.CuePlayingController>().enabled = true;
                    MoveStart.Dispatch();
                }
            });
            // Measured from this call, this lands 0.5 s after the move start, so the table is in
            // the Move state and accepts input only after the cue is active.
            DOVirtual.DelayedCall(0.7f, () =>
            {
                TableModel.TableState = TableStates.Move;
                InputEnabledModel.IsEnabled = true;
                DragModel.CanDrag.Value = true;
            });
        }
    }
}
