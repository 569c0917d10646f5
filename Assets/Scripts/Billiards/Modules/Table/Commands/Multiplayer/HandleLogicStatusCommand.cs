using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Notifications;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Billiards.Modules.Table.SignalsData;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    /// <summary>
    /// Applies the server's game logic status to the table: move ids, each side's ball group, the
    /// pocket call, the cue ball in hand (for the player whose turn it is), and the event to show.
    /// </summary>
    public class HandleLogicStatusCommand : Command
    {
        [Inject]
        public LogicStatusSignalData Data { get; set; }

        [Inject]
        public TableModel TableModel { get; set; }

        [Inject]
        public PocketDeclarationModel PocketDeclarationModel { get; set; }

        [Inject]
        public DragModel DragModel { get; set; }

        [Inject]
        public NotificationSignal NotificationSignal { get; set; }

        public override void Execute()
        {
            TableModel.GameId = Data.GameId;
            TableModel.GameMoveId = Data.GameMoveId;
            TableModel.RoundId = Data.RoundId;

            // Groups come per side; the opponent's is set first, as a change of the player's
            // group recounts both sides.
            bool firstSide = TableModel.PlayerSide == 0;
            TableModel.OpponentBalls.Value = firstSide ? Data.PlayerBalls1 : Data.PlayerBalls0;
            TableModel.PlayerBalls.Value = firstSide ? Data.PlayerBalls0 : Data.PlayerBalls1;

            PocketDeclarationModel.SelectHole.Value = Data.SelectHole > 0;
            PocketDeclarationModel.SelectedHoleID.Value = Data.SelectedHoleId;

            DragModel.DisplayIndicator.Value = DragModel.CanDrag.Value = Data.IsWhiteInHand && TableModel.IsMyTurn();

            NotificationSignal.Dispatch((NotificationTypes)Data.EventID, Data.EventSide, Data.IsWhiteInHand);
        }
    }
}
