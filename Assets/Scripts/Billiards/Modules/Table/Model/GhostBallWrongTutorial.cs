/*
 * A ball is a valid target only if its Id equals the tutorial model's CurrentBallToPot, which the
 * aim and pot tutorial steps set in Perform.
 */
using Assets.Scripts.Billiards.Modules.Tutorial;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
    public class GhostBallWrongTutorial : IGhostBallWrong
    {
        [Inject]
        public ITableTutorialModel TableTutorialModel { get; set; }

        public bool IsMoveValid(BallModel ballModel)
        {
            return ballModel.Id == TableTutorialModel.CurrentBallToPot;
        }
    }
}
