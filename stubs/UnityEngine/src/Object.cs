// Stand-in for the engine's base object: identity, the "destroyed is null" rule, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		[NonSerialized] readonly int id = ++lastId;
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objectName;

		public virtual string name { get => objectName ?? ""; set => objectName = value; }

		public override bool Equals(object other) => other is Object o ? this == o : other == null && !Alive(this);
		public override int GetHashCode() => id;
		public override string ToString() => name + " (" + GetType().FullName + ")";

		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

		public static bool operator ==(Object a, Object b)
		{
			if (ReferenceEquals(a, b)) return true;
			if (ReferenceEquals(a, null)) return !Alive(b);
			if (ReferenceEquals(b, null)) return !Alive(a);
			return false;
		}

		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);

		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, (position, rotation));

		// Takes effect at the end of the frame (after t seconds).
		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t)
		{
			if (Alive(obj)) EngineLoop.ScheduleDestroy(obj, Time.time + t);
		}
		public static void DestroyImmediate(Object obj)
		{
			if (Alive(obj)) EngineLoop.DestroyNow(obj);
		}
		public static void DestroyObject(Object obj) => Destroy(obj);
		// There is one scene and it is never unloaded, so every object already outlives loads.
		public static void DontDestroyOnLoad(Object target) { }

		public static T FindObjectOfType<T>() where T : Object =>
			(T)(object)GameObject.all.Where(g => g.activeInHierarchy)
				.SelectMany(g => new Object[] { g }.Concat(g.components)).FirstOrDefault(o => o is T);

		// A copy of a GameObject tree (or of a plain asset): serialized fields copied, references inside the tree remapped.
		static Object Clone(Object original, Transform parent, (Vector3, Quaternion)? pose)
		{
			if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<Object, Object>();
			var srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				var copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, map);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var root = CopyTree(srcGo, map);
			root.name = srcGo.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
			var t = root.transform;
			if (parent != null) t.SetParent(parent, false);
			if (pose.HasValue) { t.position = pose.Value.Item1; t.rotation = pose.Value.Item2; }
			root.Activate();
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, true) { activeSelf0 = src.activeSelf, layer = src.layer };
			map[src] = go;
			go.transform.CopyPose(src.transform);
			map[src.transform] = go.transform;
			foreach (var c in src.components)
				if (!(c is Transform))
				{
					var copy = (Component)Activator.CreateInstance(c.GetType(), true);
					copy.Attach(go);
					if (c is Behaviour b) ((Behaviour)copy).enabled0 = b.enabled0;
					map[c] = copy;
				}
			foreach (var child in src.transform.children.ToArray())
				CopyTree(child.gameObject, map).transform.SetParent(go.transform, false);
			return go;
		}

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		// The fields the engine would serialize: public or [SerializeField], of a serializable type; the
		// stand-in's own fields all, unless [NonSerialized].
		static FieldInfo[] SerializedFields(Type type)
		{
			lock (fieldCache)
			{
				if (fieldCache.TryGetValue(type, out var fields)) return fields;
				var list = new List<FieldInfo>();
				for (var t = type; t != null && t != typeof(object); t = t.BaseType)
					list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(f => !f.IsDefined(typeof(NonSerializedAttribute)) && (t.Assembly == typeof(Object).Assembly
							|| !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType))));
				return fieldCache[type] = list.ToArray();
			}
		}

		static bool Serializable(Type t) =>
			t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Assembly == typeof(Object).Assembly
			|| t.IsArray && t.GetArrayRank() == 1 && Serializable(t.GetElementType())
			|| t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0])
			|| t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && !t.Assembly.GetName().Name.StartsWith("System")
				&& t.Assembly != typeof(object).Assembly;

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			foreach (var f in SerializedFields(src.GetType()))
				f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out var m) ? m : o;
				case string _: return v;
				case Array a:
					var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
					return arr;
				// A UnityEvent becomes a new, empty one, so the copy loses the original's
				// listeners, while Unity's Instantiate carries the persistent listeners over.
				case Events.UnityEventBase _: return Activator.CreateInstance(v.GetType());
				case IList list:
					var listCopy = (IList)Activator.CreateInstance(v.GetType());
					foreach (var e in list) listCopy.Add(CopyValue(e, map, depth + 1));
					return listCopy;
				case IDictionary dict:
					var dictCopy = (IDictionary)Activator.CreateInstance(v.GetType());
					foreach (DictionaryEntry e in dict) dictCopy[e.Key] = CopyValue(e.Value, map, depth + 1);
					return dictCopy;
			}
			var type = v.GetType();
			if (type.IsValueType || depth > 8 || type.GetConstructor(Type.EmptyTypes) == null) return v;
			var copy = Activator.CreateInstance(type);
			CopyFields(v, copy, map);
			return copy;
		}
	}
}
