using PoolPhysics.Physics;

namespace PoolPhysics.Components {
    /// <summary>
    /// The cue; its body's mass sets how much of the cue's speed a strike passes to the ball.
    /// </summary>
    public class Cue {
        public RigidBody body;

        public Cue(RigidBody body) {
            this.body = body;
        }
    }
}
