/*
 * Offers a flat facade over one Board and its Simulator, built from a JSON table description. The
 * constructor and the BallPositions setter both parse JSON, build a board through JSONBoardFactory
 * and create a new Simulator for it. Setting BallPositions therefore discards the previous board
 * and simulator. Strikes and stepping are passed straight to the simulator.
 */
using PoolPhysics;
using PoolPhysics.Components;
using PoolPhysics.Components.Balls;
using PoolPhysics.Math;

namespace ActionPoolPhysics
{
    public class PoolEngine
    {

        public Board Board { get; private set; }

        private Simulator PhyicsSimulator;

        public string BallPositions
        {
            set
            {
                JSON j = new JSON(value, -2);
                JSONBoardFactory jf = new JSONBoardFactory(j);
                Board = jf.CreateBoard();
                PhyicsSimulator = new Simulator(Board);
            }

            get
            {
                return Board.Serialize().Print();
            }
        }

        public int BallsCount
        {
            get
            {
                return Board.Balls.Count;
            }
        }

        public double BoardScale
        {
            get
            {
                return 1.0;
            }
        }

        /// <summary>
        /// The argument is a position in Balls.RawArray, not a ball Id; MoveBallToTable indexes the
        /// same way.
        /// </summary>
        public Ball GetBall(int id)
        {
            return Board.Balls.RawArray[id];
        }

        public PoolEngine(string table_params)
        {
            JSON j = new JSON(table_params, -2);
            JSONBoardFactory jf = new JSONBoardFactory(j);
            Board = jf.CreateBoard();
            PhyicsSimulator = new Simulator(Board);
        }

        public void MoveBallToTable(int ball_id)
        {
            Ball ball = Board.Balls.RawArray[ball_id];
            Board.BallMoveToTable(ball);
        }

        public void Strike(double alpha, double angle, double x, double y, double force, double spin_force, int ball_id)
        {
            // Reorders the arguments: StrikeData takes the ball index first and alpha and angle
            // last.
            StrikeData sd = new StrikeData(ball_id, new Vector2d(x, y), force, spin_force, alpha, angle);

            PhyicsSimulator.Strike(sd);
        }
        public void StartSimulation()
        {
            PhyicsSimulator.StartSimulation();
        }
        public bool SimulateStep()
        {
            return PhyicsSimulator.SimulatePhysicsStep();
        }
        public void StopSimulation()
        {
            PhyicsSimulator.StopSimulation();
        }

    }

}
