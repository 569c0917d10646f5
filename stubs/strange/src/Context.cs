// Replacement of the IoC framework's contexts and context view, for running the game's scripts outside the engine.
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.implicitBind.impl;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using UnityEngine;

namespace strange.extensions.context.api
{
	public interface IContext
	{
		IContext Start();
		void Launch();
		/// Injects a view that starts under this context.
		void AddView(object view);
		void OnRemove();
	}
}

namespace strange.extensions.context.impl
{
	/// Holds a context's binders. The first context made is the root: it keeps the cross-context bindings that all see.
	/// Start runs addCoreComponents, mapBindings, postBindings and Launch, each overridable.
	public class MVCSContext : IContext
	{
		public static MVCSContext firstContext { get; private set; }

		/// Namespaces whose [Implements] classes postBindings binds, if set.
		public string[] scannedNamespaces;

		public MVCSContext(MonoBehaviour view, bool autoStartup = true)
		{
			contextView = view;
			if (view is IContextView cv)
				cv.context = this;
			firstContext ??= this;
			injectionBinder = new CrossContextInjectionBinder
			{
				CrossContextBinder = firstContext == this ? new InjectionBinder() : firstContext.injectionBinder.CrossContextBinder
			};
			commandBinder = new SignalCommandBinder(injectionBinder);
			if (autoStartup)
				Start();
		}

		public MonoBehaviour contextView { get; }
		public ICrossContextInjectionBinder injectionBinder { get; }
		public ICommandBinder commandBinder { get; }

		public virtual IContext Start()
		{
			addCoreComponents();
			mapBindings();
			postBindings();
			Launch();
			return this;
		}

		/// Binds the binders, the injector, the context (named CONTEXT) and the view's GameObject (named CONTEXT_VIEW).
		protected virtual void addCoreComponents()
		{
			injectionBinder.Bind<IInjector>().ToValue(injectionBinder.injector);
			injectionBinder.Bind<IInjectionBinder>().ToValue(injectionBinder);
			injectionBinder.Bind<ICrossContextInjectionBinder>().ToValue(injectionBinder);
			injectionBinder.Bind<ICommandBinder>().ToValue(commandBinder);
			injectionBinder.Bind<IContext>().ToValue(this).ToName(ContextKeys.CONTEXT);
			if (contextView != null)
				injectionBinder.Bind<GameObject>().ToValue(contextView.gameObject).ToName(ContextKeys.CONTEXT_VIEW);
		}

		protected virtual void mapBindings() {}

		/// Binds the scanned [Implements] classes, then injects the context view.
		protected virtual void postBindings()
		{
			if (scannedNamespaces != null)
				new ImplicitBinder(injectionBinder).ScanForAnnotatedClasses(scannedNamespaces);
			if (contextView != null)
				injectionBinder.injector.Inject(contextView);
		}

		public virtual void Launch() {}

		public virtual void AddView(object view) => injectionBinder.injector.Inject(view);

		/// Called when the context view goes; the root's going lets the next context made be the root.
		public virtual void OnRemove()
		{
			if (firstContext == this)
				firstContext = null;
		}
	}

	/// The engine component that holds a context; a subclass makes the context (usually in Awake).
	public class ContextView : MonoBehaviour, IContextView
	{
		public IContext context { get; set; }

		protected virtual void OnDestroy() => context?.OnRemove();
	}
}
