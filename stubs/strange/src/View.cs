// Replacement of the IoC framework's views, for running the game's scripts outside the engine.
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.mediation.api;
using UnityEngine;

namespace strange.extensions.mediation.api
{
	public interface IView {}
}

namespace strange.extensions.mediation.impl
{
	/// An engine component injected by its context at Awake, or at Start if that was too early.
	/// Its context is that of the nearest ContextView among it and its parents, else the root context.
	public class View : MonoBehaviour, IView
	{
		public bool registeredWithContext { get; set; }

		protected virtual void Awake() => Register();

		protected virtual void Start() => Register();

		protected virtual void OnDestroy() {}

		void Register()
		{
			if (registeredWithContext)
				return;
			var context = FindContext();
			if (context == null)
				return;
			registeredWithContext = true;
			context.AddView(this);
		}

		/// Null while the nearest ContextView has no context yet.
		IContext FindContext()
		{
			for (var t = transform; t != null; t = t.parent)
				if (t.GetComponent<ContextView>() is ContextView cv)
					return cv.context;
			return MVCSContext.firstContext;
		}
	}

	public class EventView : View {}
}
