/*
 * Holds the objects of one table and sorts them by role for the simulator. Any change to
 * TableObjects or Balls rebuilds the Collidables, Tickables, Destroyables and Surfaces lists.
 * Those lists are filled from TableObjects alone, so a ball held only in Balls lands in none of
 * them. BallsOnTable filters out eliminated balls on each read, and BallMoveToTable searches that
 * filtered set for a free spot.
 */
using System.Collections.Generic;
using PoolPhysics;
using PoolPhysics.Balls;
using PoolPhysics.Components;
using PoolPhysics.Components.Balls;
using PoolPhysics.Math;

namespace ActionPoolPhysics
{

    public class Board : ISimulatorBoard, IJSONSerializable
    {
        public World World { get; set; }
        public Cue Cue { get; set; }
        private FastList<Ball> ballsOnTable;

        public Repository<IIdentifiable> TableObjects { get; private set; }
        public Repository<Ball> Balls { get; private set; }
        /// <summary>
        /// Builds a new list on each call by scanning TableObjects with a type test, so any object
        /// that implements T is included and the caller may keep the result.
        /// </summary>
        public IEnumerable<T> GetItems<T>() where T : class
        {
            var result = new List<T>();
            for (int i = 0; i < TableObjects.Count; i++)
            {
                var item = TableObjects.RawArray[i];
                if (item is T) result.Add(item as T);
            }
            return result;
        }
        public FastList<ISurface> Surfaces { get; private set; }
        public FastList<IBallCollidable> Collidables { get; private set; }
        public FastList<ITickable> Tickables { get; private set; }
        public FastList<IDestroyable> Destroyables { get; private set; }

        /// <summary>
        /// One list is reused: each read clears it and refills it with the non-eliminated balls in
        /// Balls order, so a list kept from an earlier read changes on the next read.
        /// </summary>
        public FastList<Ball> BallsOnTable
        {
            get
            {
                ballsOnTable.Clear();
                Ball[] items = Balls.RawArray;
                for (int i = 0; i < Balls.Count; i++)
                {
                    if (!items[i].IsEliminated) ballsOnTable.Add(items[i]);
                }
                return ballsOnTable;
            }
        }

        public Board(World world, Cue cue)
        {
            World = world;
            Cue = cue;
            TableObjects = new Repository<IIdentifiable>();
            Balls = new Repository<Ball>();
            ballsOnTable = new FastList<Ball>(Balls.Count);
            
            // Builds the role lists once before the handlers are attached, so they exist even if
            // neither repository ever changes.
            RefreshAfterWorldChange();
            TableObjects.Changed += RefreshAfterWorldChange;
            Balls.Changed += RefreshAfterBallsChanged;
        }

        private void RefreshAfterBallsChanged()
        {
            ballsOnTable.Capacity = Balls.Count;
            RefreshAfterWorldChange();
        }

        /// <summary>
        /// Each list is replaced with a new instance rather than cleared, and an object that
        /// implements several roles is added to every matching list.
        /// </summary>
        private void RefreshAfterWorldChange()
        {

            Collidables = new FastList<IBallCollidable>();
            Tickables = new FastList<ITickable>();
            Destroyables = new FastList<IDestroyable>();
            Surfaces = new FastList<ISurface>();
            for (int i = 0; i < TableObjects.Count; i++)
            {
                IIdentifiable item = TableObjects.RawArray[i];
                if (item is IBallCollidable) Collidables.Add(item as IBallCollidable);
                if (item is ITickable) Tickables.Add(item as ITickable);
                if (item is IDestroyable) Destroyables.Add(item as IDestroyable);
                if (item is ISurface) Surfaces.Add(item as ISurface);
            }

        }

        /// <summary>
        /// The search always starts from the origin, and clearing IsEliminated afterwards makes the
        /// ball part of BallsOnTable from the next read.
        /// </summary>
        public void BallMoveToTable(Ball ball)
        {
            Vector2d v = CalculateBallPosition(ball, Vector2d.zero);
            ball.Position = v;
            ball.IsEliminated = false;
        }

        /// <summary>
        /// Searches rings around desiredPosition until a circle of the ball's radius touches no
        /// ball on the table. Each pass grows the ring radius by one diameter plus 0.001 and walks
        /// 72 angles in 5 degree steps. The candidate tested at each angle is the point set at the
        /// previous angle, starting with desiredPosition itself. With a diameter of 0.05 the rings
        /// are at 0.051, 0.102 and so on, and the loop ends only once a free spot is found.
        /// </summary>
        private Vector2d CalculateBallPosition(Ball ball, Vector2d desiredPosition)
        {
            FastList<Ball> desiredBalls = BallsOnTable;
            Vector2d result = desiredPosition;
            double radius = 0;
            bool found = false;
            while (!found)
            {
                radius += ball.circle.Diameter + 0.001;
                for (int angle = 0; angle < 360; angle += 5)
                {

                    Circle circle = new Circle(result, ball.circle.Radius);
                    found = true;
                    for (int i = 0; i < desiredBalls.Count; i++)
                    {
                        if (desiredBalls._items[i] != null && desiredBalls._items[i].circle.CollidesWith(ref circle))
                        {
                            found = false;
                            break;
                        }
                    }
                    if (found)
                    {
                        break;
                    }
                    result = new Vector2d(radius, 0); result = result.RotateDeg(angle); result += desiredPosition;
                }
            }
            return result;
        }

        public void Remove(uint id)
        {
            TableObjects.Remove(id);
        }

        public JSON Serialize()
        {
            var res = new JSON();
            res["World"] = World.Serialize();
            res["Balls"] = JSONSerializer.Serialize(Balls);
            res["TableObjects"] = JSONSerializer.Serialize(TableObjects);
            return res;
        }
        /// <summary>
        /// Writes only each ball's ballLogic, as an array in Balls order under the "Balls" key.
        /// </summary>
        public JSON SerializeLogic()
        {
            var res = new JSON();
            var history = new JSON(JSON.Type.ARRAY);
            for (int i = 0; i < Balls.Count; i++)
            {
                history.Add(Balls.RawArray[i].ballLogic.Serialize());
            }
            res["Balls"] = history;
            return res;
        }
    }
}
