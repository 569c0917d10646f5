/*
 * Declares a collision-stay event whose handlers receive the ball involved.
 */
using PoolPhysics.Components.Balls;

namespace PoolPhysics.Components {
    public delegate void CollisionStay(Ball ball);

    public interface IOnCollisionStay {
        event CollisionStay OnCollisionStay;
    }
}
