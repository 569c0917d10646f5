/*
 * Lets listeners read and follow a component's remaining hit points.
 */
namespace ActionPoolPhysics.Components.Interfaces {
    public delegate void HealthChanged(uint hitPoints);

    public interface IHealthChangeable {
        uint Health { get; }
        event HealthChanged OnHealthChanged;
    }
}
