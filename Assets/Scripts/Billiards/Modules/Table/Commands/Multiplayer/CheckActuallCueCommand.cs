using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Table.Model;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    /// <summary>
    /// Makes the table's cue the one aimed with and records which cue each player uses, as the
    /// results screen shows them.
    /// </summary>
    public class CheckActuallCueCommand : Command
    {
        [Inject("Cue")]
        public GameObject PlayerCue { get; set; }

        [Inject]
        public TableModel TableModel { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }

        public override void Execute()
        {
            TableModel.ActuallCue = PlayerCue;
            TableModel.PlayerCueID = PlayerGamestateModel.ActiveCollectible.ActiveCue.Value;
            TableModel.OpponentCueID = TableConnectionModel.OpponentCue;
        }
    }
}
