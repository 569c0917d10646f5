namespace strange.extensions.injector.api
{
	/// A service used by the InjectionBinder to return or create instances of requested items.
	public interface IInjectorFactory
    {
		/// Returns a new Instance of a bound object.
		object Get(IInjectionBinding binding);

		/// Returns a new Instance of a bound object.
		object Get(IInjectionBinding binding, object[] args);
	}
}
