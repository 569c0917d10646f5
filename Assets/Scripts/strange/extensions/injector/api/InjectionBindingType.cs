using strange.framework.api;

namespace strange.extensions.injector.api
{
	/// The type of binding supported by Strange.
    public enum InjectionBindingType
    {
		///Indicates that the bound type should be instantiated at the point of injection
		DEFAULT,

		///Indicates that one instance should be created then returned for all subsequent requests
		SINGLETON,

		///Indicates that the injection should be a pre-filled value rather than an instantiation
		VALUE
    }
}
