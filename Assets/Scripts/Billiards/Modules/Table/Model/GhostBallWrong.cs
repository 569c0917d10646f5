/*
 * Decides whether a ball is a legal target for the player whose turn it is, based on that player's
 * ball group from TableModel.
 */
using System.Linq;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Table.Balls;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
    public class GhostBallWrong : IGhostBallWrong
    {
        [Inject("AllBalls")] public BallsCollection AllBalls { get; set; }

        [Inject] public TableModel TableModel { get; set; }

        [Inject] public PlayerGamestateModel GameStateModel { get; set; }

        public bool IsMoveValid(BallModel ballModel)
        {
            // Starts with the opponent's group and switches to the local player's group when it is
            // the local turn.
            PoolPhysics.Balls.BallType compareType = (PoolPhysics.Balls.BallType)TableModel.OpponentBalls;
            if (TableModel.IsMyTurn())
                compareType = (PoolPhysics.Balls.BallType)TableModel.PlayerBalls;

            // With no group assigned yet, any ball except the black is legal.
            if (compareType == PoolPhysics.Balls.BallType.UNSPECIFIED)
                return ballModel.BallType != PoolPhysics.Balls.BallType.BLACK;

            // If no uneliminated ball of the group remains, only the black is legal; for example,
            // once the group is cleared, a ball of that group returns false and the black returns
            // true.
            if (!AllBalls.Balls.Any(x => x.Model.BallType == compareType && !x.Model.IsEliminated))
                return ballModel.BallType == PoolPhysics.Balls.BallType.BLACK;

            return compareType == ballModel.BallType;
        }
    }
}
