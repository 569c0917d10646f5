using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Services;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    /// <summary>
    /// When the balls stop after the local player's shot, sends the shot's outcome to the server,
    /// which then decides the next turn.
    /// </summary>
    public class MultiplayerStopBallMoveCommand : Command
    {
        [Inject]
        public TableModel TableModel { get; set; }

        [Inject]
        public PhysicsEngine PhysicsEngine { get; set; }

        [Inject]
        public TableService TableService { get; set; }

        public override void Execute()
        {
            if (TableModel.IsMyTurn())
            {
                TableService.SendBallLogic(PhysicsEngine.GetBallLogic());
            }
        }
    }
}
