// Stand-in for the engine's GameObject and Component, for running the scripts outside the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf0 = true;
		readonly bool asset;
		readonly Transform transform0;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (var t in components) AddComponent(t);
		}

		// A live object is in the scene; otherwise it is an asset (a loaded prefab) that only Instantiate copies.
		internal GameObject(string name, bool live)
		{
			this.name = name;
			// Every object gets a RectTransform here, unlike Unity, where only UI objects have one
			// and others get a plain Transform.
			transform0 = new RectTransform();
			transform0.Attach(this);
			if (live) all.Add(this); else asset = true;
		}

		public int layer { get; set; }
		public Transform transform => transform0;
		public GameObject gameObject => this;
		public bool activeSelf => activeSelf0;
		public bool activeInHierarchy => !asset && activeSelf0 && !destroyed && (transform0.parent == null || transform0.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (value == activeSelf0) return;
			var was = activeInHierarchy;
			activeSelf0 = value;
			if (was != activeInHierarchy) EngineLoop.ActiveChanged(this, !was);
		}

		internal void Activate()
		{
			if (activeInHierarchy) EngineLoop.ActiveChanged(this, true);
		}

		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type)) return transform0;
			var c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			if (c is MonoBehaviour b && activeInHierarchy) EngineLoop.Wake(b);
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => Tree(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();
		public T GetComponentInParent<T>()
		{
			for (var t = transform0; t != null; t = t.parent)
				if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent<T>() is T c && c != null) return c;
			return default;
		}

		IEnumerable<GameObject> Tree(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (var child in transform0.children.ToArray())
				foreach (var g in child.gameObject.Tree(includeInactive)) yield return g;
		}

		/// <summary>
		/// Matches the whole name only; Unity also reads a name containing '/' as a path down the
		/// hierarchy.
		/// </summary>
		public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	}

	public class Component : Object
	{
		[NonSerialized] GameObject owner;

		internal void Attach(GameObject go)
		{
			owner = go;
			if (this is MonoBehaviour b) EngineLoop.Register(b);
			if (!(this is Transform) || go.components.Count == 0) go.components.Add(this);
		}

		public GameObject gameObject => owner;
		public Transform transform => owner?.transform;
		public override string name { get => owner?.name ?? base.name; set { if (owner != null) owner.name = value; else base.name = value; } }

		public T GetComponent<T>() => owner.GetComponent<T>();
		public T[] GetComponents<T>() => owner.GetComponents<T>();
		public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => owner.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
	}
}
