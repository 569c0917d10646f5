/*
 * Exposes what a simulation reads from a board: the world, the cue, the ball repository, and
 * separate lists of balls on the table, surfaces, collidables, tickables and destroyables, plus
 * removal by id.
 */
using PoolPhysics.Balls;
using PoolPhysics.Components;
using PoolPhysics.Components.Balls;
using PoolPhysics.Math;

namespace PoolPhysics {
    public interface ISimulatorBoard {
        
        World World { get; }

        Cue Cue { get; }

        Repository<Ball> Balls { get; }
        FastList<ISurface> Surfaces { get; }

        FastList<Ball> BallsOnTable { get; }
        FastList<IBallCollidable> Collidables { get; }
        FastList<ITickable> Tickables { get; }

        FastList<IDestroyable> Destroyables { get; }

        void Remove(uint id);
    }
}
