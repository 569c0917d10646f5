namespace Assets.Scripts.Billiards.Modules.Table.Model
{
    public interface IGhostBallWrong
    {
        /// <summary>
        /// Judged from the ball model alone; no cue or position is passed.
        /// </summary>
        bool IsMoveValid( BallModel ballModel );
    }
}
