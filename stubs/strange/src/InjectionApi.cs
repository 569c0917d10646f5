// Replacement of the IoC framework's injection interfaces, for running the game's scripts outside the engine.
using System;
using System.Collections.Generic;
using strange.framework.api;

namespace strange.framework.api
{
	/// A key (type), an optional name and what the key resolves to.
	public interface IBinding
	{
		object key { get; }
		object name { get; }
		object value { get; }
	}

	public interface IInstanceProvider
	{
		T GetInstance<T>();
		object GetInstance(Type key);
	}
}

namespace strange.extensions.injector.api
{
	public interface IInjectionBinding : IBinding
	{
		InjectionBindingType type { get; }
		bool isCrossContext { get; }
		/// The type to create for the key (the key itself if never called).
		IInjectionBinding To<T>();
		/// Same as ToValue.
		IInjectionBinding To(object value);
		IInjectionBinding ToValue(object value);
		IInjectionBinding ToSingleton();
		IInjectionBinding ToName(object name);
		/// Makes the binding seen by every context.
		IInjectionBinding CrossContext();
	}

	public interface IInjectionBinder : IInstanceProvider
	{
		IInjector injector { get; }
		/// A new binding; it replaces an older one of the same key and name.
		IInjectionBinding Bind<T>();
		IInjectionBinding Bind(Type key);
		void Unbind<T>();
		void Unbind(Type key, object name = null);
		IInjectionBinding GetBinding(Type key, object name = null);
		T GetInstance<T>(object name);
		object GetInstance(Type key, object name);
		/// The bindings in force whose bound type or value implements T.
		IEnumerable<IBinding> GetAllBindingsOf<T>();
	}

	public interface IInjector
	{
		IInjectionBinder binder { get; }
		/// Fills the target's [Inject] properties, then calls its [PostConstruct] methods.
		object Inject(object target);
		object Inject(object target, bool attemptConstructorInjection);
		/// The instance the binding gives: its value, its singleton, or a new injected object.
		object Instantiate(IInjectionBinding binding);
	}
}
