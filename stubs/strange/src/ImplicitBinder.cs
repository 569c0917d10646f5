// Replacement of the IoC framework's attribute scanning, for running the game's scripts outside the engine.
using System;
using System.Linq;
using System.Reflection;
using strange.extensions.implicitBind.api;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;

namespace strange.extensions.implicitBind.impl
{
	/// Binds each [Implements] class of the namespaces as a singleton of its interface, unless that is bound already.
	public class ImplicitBinder : IImplicitBinder
	{
		readonly IInjectionBinder injectionBinder;

		public ImplicitBinder(IInjectionBinder injectionBinder) { this.injectionBinder = injectionBinder; }

		public void ScanForAnnotatedClasses(string[] usingNamespaces)
		{
			var types = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a => a.GetTypes())
				.Where(t => t.Namespace != null && usingNamespaces.Any(n => t.Namespace.StartsWith(n, StringComparison.Ordinal)));
			foreach (var type in types)
				foreach (var a in type.GetCustomAttributes<ImplementsAttribute>())
					if (injectionBinder.GetBinding(a.defaultInterface) == null)
					{
						var binding = (InjectionBinding)injectionBinder.Bind(a.defaultInterface).ToSingleton();
						binding.concrete = type;
						if (a.scope == InjectionBindingScope.CROSS_CONTEXT)
							binding.CrossContext();
					}
		}
	}
}
