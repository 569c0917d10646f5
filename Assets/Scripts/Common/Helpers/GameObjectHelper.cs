using System.Linq;
using System.Reflection;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Common.Helpers
{
	/// <summary>
	/// Builds prefab trees for the context: injects them, spawns their sub-prefabs and binds their IBindables.
	/// </summary>
	public static class GameObjectHelper
	{
		public static GameObject InstantiateWithSubPrefabs(this GameObject prefab, IInjector injector)
		{
			var instance = Object.Instantiate(prefab);
			InjectAndSpawnSubPrefabs(instance, injector);
			return instance;
		}

		/// <summary>
		/// Injects the tree's plain [Inject] holders and its views (pooled behaviours when the pool hands them out),
		/// runs its IBeforSpawners, then spawns its PrefabSpawners, each new instance alike.
		/// </summary>
		public static void InjectAndSpawnSubPrefabs(this GameObject go, IInjector injector)
		{
			Inject(go, injector, false);
			foreach (var beforSpawner in go.GetComponentsInChildren<IBeforSpawner>(true))
				beforSpawner.Apply();
			foreach (var spawner in go.GetComponentsInChildren<PrefabSpawner>(true))
			{
				var before = spawner.CreatedInstance;
				spawner.Spawn();
				if (spawner.CreatedInstance != null && spawner.CreatedInstance != before)
					InjectAndSpawnSubPrefabs(spawner.CreatedInstance, injector);
			}
		}

		/// <summary>
		/// Injects every view and [Inject] holder of the tree again, e.g. a pooled instance taken by another context.
		/// </summary>
		public static void Reinject(this GameObject go, IInjector injector)
		{
			Inject(go, injector, true);
		}

		/// <summary>
		/// Binds each IBindable of the tree as a value of its own type, in the context of its nearest ContextView
		/// (the root context, across contexts, if none).
		/// </summary>
		public static void BindInstances(this GameObject go)
		{
			foreach (var bindable in go.GetComponentsInChildren<IBindable>(true).OfType<Component>())
			{
				var context = NearestContext(bindable);
				var binding = (context ?? MVCSContext.firstContext).injectionBinder.Bind(bindable.GetType()).ToValue(bindable);
				// The app's own instances (global services, asset holder) serve the table contexts too.
				if (context == null)
					binding.CrossContext();
			}
		}

		public static void CloneRectTransform(GameObject from, GameObject to)
		{
			var source = from.transform as RectTransform;
			var target = to.transform as RectTransform;
			if (source == null || target == null)
				return;
			target.anchorMin = source.anchorMin;
			target.anchorMax = source.anchorMax;
			target.pivot = source.pivot;
			target.sizeDelta = source.sizeDelta;
			target.anchoredPosition = source.anchoredPosition;
		}

		static void Inject(GameObject go, IInjector injector, bool views)
		{
			foreach (var behaviour in go.GetComponentsInChildren<MonoBehaviour>(true))
			{
				var view = behaviour as View;
				// A view is injected by its nearest context (else the builder's), before the tree's own code uses it.
				if (view != null ? views || !view.registeredWithContext && !(behaviour is IPoolableBehaviour) : HasInject(behaviour))
				{
					var context = view != null ? NearestContext(view) : null;
					(context != null ? context.injectionBinder.injector : injector).Inject(behaviour);
					if (view != null)
						view.registeredWithContext = true;
				}
			}
		}

		static MVCSContext NearestContext(Component component)
		{
			MVCSContext context = null;
			for (var t = component.transform; t != null && context == null; t = t.parent)
			{
				var contextView = t.GetComponent<ContextView>();
				if (contextView != null)
					context = contextView.context as MVCSContext;
			}
			return context;
		}

		static bool HasInject(object target)
		{
			return target.GetType().GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
				.Any(p => p.IsDefined(typeof(InjectAttribute), true));
		}
	}
}
