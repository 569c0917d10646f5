/*
 * Drag rule that forbids dragging any ball, whatever its state.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Model
{
    public class ZeroDragPolicy : IDragPolicy
    {
        public ZeroDragPolicy()
        { }

        public bool CanBallBeDragged(BallModel ballModel)
        {
            return false;
        }
    }
}
