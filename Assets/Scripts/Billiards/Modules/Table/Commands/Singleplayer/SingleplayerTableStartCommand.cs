/*
 * Starts a singleplayer table. It switches on the strength meter, gives the turn to the local
 * player's social ID, makes the injected player cue the active cue and installs the drag area's
 * IDragArea component. MoveStartSignal is dispatched after 0.5 s, and input and dragging are
 * enabled after 1 s. The move therefore starts before the player can interact.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Table.Balls;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using DG.Tweening;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Singleplayer
{
    public class SingleplayerTableStartCommand : Command
    {
        [Inject]
        public MoveStartSignal MoveStart { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public InputEnabledModel InputEnabledModel { get; set; }
        [Inject("Cue")]
        public GameObject PlayerCue { get; set; }

        [Inject]
        public TableModel TableModel { get; set; }

        [Inject]
        public DragModel DragModel { get; set; }

        [Inject("DragArea")]
        public GameObject DragArea { get; set; }

        [Inject]
        public StrengthMetterModel StrengthMetterModel { get; set; }

        [Inject]
        public ConfigModel ConfigModel { get; set; }

        public override void Execute()
        {
            StrengthMetterModel.IsActive.Value = true;
            TableModel.PlayerTurnID.Value = PlayerGamestateModel.PlayerSocialModel.ID;
            TableModel.ActuallCue = PlayerCue;
            // The base and current drag areas start as the same component. If the object has no
            // IDragArea, GetComponent returns null and both fields stay null.
            DragModel.BaseDragArea = DragArea.GetComponent<IDragArea>();
            DragModel.DragArea = DragArea.GetComponent<IDragArea>();
            DOVirtual.DelayedCall(0.5f, () =>
            {
                MoveStart.Dispatch();
            });
            // This delay is counted from this call, not from the move start, so input opens 0.5 s
            // after MoveStartSignal.
            DOVirtual.DelayedCall(1, () =>
            {
                InputEnabledModel.IsEnabled = true;
                DragModel.CanDrag.Value = true;
            });
        }
    }
}
