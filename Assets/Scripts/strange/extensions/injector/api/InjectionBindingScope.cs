namespace strange.extensions.injector.api
{
	/// An injection can be scoped to a single context, or across multiple context.
	/// Cross-context injections are bound more-or-less like Contextless injections,
	/// becuase once bound by the context in which it originates, they stay in existence
	/// until the last referring context is destroyed.	
    public enum InjectionBindingScope
    {
		/// Default. Only available within its context; destroyed when its context
		/// is destroyed
        SINGLE_CONTEXT,

		/// Available to multiple contexts; destroyed when the last context referring
		/// to it is destroyed.
        CROSS_CONTEXT,
    }
}
