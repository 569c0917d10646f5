/*
 * Drag rule for single-player tables: any ball may be dragged unless it is eliminated.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Model
{
    public class SinglePlayerDragPolicy : IDragPolicy
    {
        public SinglePlayerDragPolicy()
        { }

        public bool CanBallBeDragged(BallModel ballModel)
        {
            return !ballModel.IsEliminated;
        }
    }
}
