using strange.extensions.mediation.api;

namespace strange.extensions.context.api
{
/// The interface defining an object that is responsible for
/// managing context startup and/or setting up a context's mediation bindings
	public interface IContextView : IView
    {
		/// A Context assigned to this IContextView
		IContext context { get; set;}

    }
}
