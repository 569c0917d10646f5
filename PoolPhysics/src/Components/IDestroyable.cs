/*
 * Layers identity, JSON output and a destruction event, so a destroyable component has an id,
 * serializes itself and exposes a ToRemove flag.
 */
namespace PoolPhysics.Components {
    public delegate void ComponentDestroyed();

    public interface IOnDestroyed {
    	event ComponentDestroyed OnComponentDestroyed;
    }

    public interface IIdentifiable : IJSONSerializable {
    	uint Id { get; set; }
    }

    public interface IDestroyable : IIdentifiable, IOnDestroyed {

    	bool ToRemove { get; }

	}
}
