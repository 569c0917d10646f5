/*
 * Accepts every ball as a valid target, so the wrong-aim warning never shows.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Model
{
    public class GhostBallWrongSinglePlayer : IGhostBallWrong
    {
        public bool IsMoveValid(BallModel ballModel)
        {
            return true;
        }
    }
}
