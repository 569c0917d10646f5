/*
 * Marks components that accept a Tick call with no arguments.
 */
namespace PoolPhysics.Components {
    public interface ITickable {
        void Tick();
    }
}
