using strange.framework.api;

namespace strange.extensions.injector.api
{
	/// CrossContextInjectionBinder essentially looks like a passthrough binder.
	/// Its only purpose is to allow one context access to an instance bound in 
	/// another context.
    public interface ICrossContextInjectionBinder : IInjectionBinder, IInstanceProvider
    {
		///Store reference to binder in which bound instances are stored
		IInjectionBinder CrossContextBinder {get;set;}
    }
}
