/*
 * Exposes an on/off flag plus an event that carries its new value.
 */
namespace PoolPhysics.Components {
    public delegate void ActiveChanged(bool active);

    public interface IActive {

        bool Active { get; set; }

        event ActiveChanged OnActiveChanged;
    }
}
