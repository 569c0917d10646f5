using Assets.Scripts.Billiards.Modules.Table.PracticeHistory;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Billiards.Modules.Tutorial;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
    /// <summary>
    /// The tutorial's table state: the step shown, the ball to pot, and laying out the table for
    /// a step.
    /// </summary>
    public class TableTutorialModel : ITableTutorialModel
    {
        [Inject]
        public PhysicsEngine PhysicsEngine { get; set; }

        [Inject]
        public GameplayCueModel CueModel { get; set; }

        [Inject]
        public ResetSignal ResetSignal { get; set; }

        public NotifiableValue<int> TutorialStep { get; set; }
        public int CurrentBallToPot { get; set; }

        public TableTutorialModel()
        {
            TutorialStep = new NotifiableValue<int>(-1);
            Clear();
        }

        public void Clear()
        {
            CurrentBallToPot = -1;
        }

        /// <summary>
        /// Takes either a board saved by the physics engine, or a tutorial layout listing a
        /// position or "under_table" for each ball by index.
        /// </summary>
        public void SetupTable(HistoryData tableData)
        {
            var layout = new JSON(tableData.tableDescription);
            if (layout.HasField("balls"))
            {
                var board = new JSON(PhysicsEngine.GetBallPositions());
                var boardBalls = board["Balls"];
                var balls = layout["balls"];
                for (int i = 0; i < boardBalls.Count && i < balls.Count; i++)
                {
                    bool underTable = balls[i].HasField("under_table");
                    boardBalls[i]["IsEliminated"] = new JSON(underTable);
                    if (!underTable)
                    {
                        var center = boardBalls[i]["Circle"]["Center"];
                        center["X"] = new JSON(balls[i]["x"].n);
                        center["Y"] = new JSON(balls[i]["y"].n);
                    }
                }
                PhysicsEngine.SetBallPositions(board.Print());
            }
            else
            {
                PhysicsEngine.SetBallPositions(tableData.tableDescription);
            }
            CueModel.Alpha = tableData.Alpha;
            ResetSignal.Dispatch();
        }
    }
}
