/*
 * A surface gives a friction value and says which balls it applies to.
 */
using PoolPhysics.Components.Balls;

namespace PoolPhysics.Components {
    public interface ISurface {

        double Friction { get; }

        bool IsApplicable(Ball ball);
    }
}
