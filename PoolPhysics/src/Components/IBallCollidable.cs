/*
 * Describes something a ball can hit: CollidesWithBall yields a contact point and normal, and
 * ApplyCollisionEffect takes a point and normal by reference along with the simulation step.
 */
using PoolPhysics.Components.Balls;
using PoolPhysics.Math;

namespace PoolPhysics.Components {
    public interface IBallCollidable : IOnCollisionStay {

        bool IsCollidable {get; }

        bool CollidesWithBall(Ball ball, out Vector2d collisionPoint, out Vector2d normal);
        void ApplyCollisionEffect(Ball ball, ref Vector2d collisionPoint, ref Vector2d normal, uint simulationStep);
    }
}
