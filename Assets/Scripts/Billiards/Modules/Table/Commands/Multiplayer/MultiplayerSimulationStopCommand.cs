using Assets.Scripts.Billiards.Modules.Table.Cue;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using DG.Tweening;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    /// <summary>
    /// Readies the table for the new turn: the cue returns at 0.2 s and, on the local player's
    /// turn, input opens at 0.7 s, as in single player.
    /// </summary>
    public class MultiplayerSimulationStopCommand : Command
    {
        [Inject]
        public MoveStartSignal MoveStart { get; set; }

        [Inject]
        public InputEnabledModel InputEnabledModel { get; set; }

        [Inject]
        public TableModel TableModel { get; set; }

        [Inject("Cue")]
        public GameObject Cue { get; set; }

        public override void Execute()
        {
            TableModel.TableState = TableStates.Move;
            DOVirtual.DelayedCall(0.2f, () =>
            {
                // The table may be torn down during the delay.
                if (Cue != null)
                {
                    Cue.GetComponent<CuePlayingController>().enabled = true;
                    MoveStart.Dispatch();
                }
            });
            DOVirtual.DelayedCall(0.7f, () =>
            {
                InputEnabledModel.IsEnabled = TableModel.IsMyTurn();
            });
        }
    }
}
