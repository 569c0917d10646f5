// The stand-in's frame loop (the engine's player loop), driven by the start program and tests:
// messages found by reflection, coroutines, Invoke, deferred Destroy, time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class EngineLoop
	{
		// Unscaled seconds that one frame lasts; Time.deltaTime is this times Time.timeScale.
		public static float FrameTime = 1f / 60f;
		// When set, each frame waits out its real FrameTime, so timers keep pace with the network.
		public static bool Paced;
		static bool quitRequested;
		public static bool HasQuit { get; private set; }

		class Routine
		{
			public MonoBehaviour owner;
			public Coroutine handle;
			public float resumeAt;
			public Coroutine waitFor;
			public bool stopped;
			public int steppedFrame;
		}

		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float at, rate;
		}

		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly Stopwatch clock = Stopwatch.StartNew();

		public static void RunFrame()
		{
			if (HasQuit) return;
			var frameStart = clock.Elapsed.TotalSeconds;
			Time.Advance(FrameTime);
			// Only Start, Update and LateUpdate are sent each frame here, so no FixedUpdate or
			// OnGUI method ever runs, though Unity calls both.
			foreach (var b in Snapshot())
				if (!b.started && b.awoken && b.isActiveAndEnabled) { b.started = true; Send(b, "Start"); }
			foreach (var b in Snapshot()) if (b.started && b.isActiveAndEnabled) Send(b, "Update");
			foreach (var inv in invocations.Where(i => i.at <= Time.time).ToArray())
			{
				inv.at += Math.Max(inv.rate, FrameTime);
				if (inv.owner) Send(inv.owner, inv.method);
			}
			ResumeRoutines();
			foreach (var b in Snapshot()) if (b.started && b.isActiveAndEnabled) Send(b, "LateUpdate");
			foreach (var d in doomed.Where(d => d.at <= Time.time).ToArray())
			{
				doomed.Remove(d);
				DestroyNow(d.obj);
			}
			if (quitRequested)
			{
				foreach (var b in Snapshot()) Send(b, "OnApplicationQuit");
				HasQuit = true;
			}
			if (Paced)
			{
				var left = FrameTime - (clock.Elapsed.TotalSeconds - frameStart);
				if (left > 0) Thread.Sleep(TimeSpan.FromSeconds(left));
			}
		}

		// Runs count frames, or fewer if the application quits; gives the number run.
		public static int RunFrames(int count)
		{
			int n = 0;
			while (n < count && !HasQuit) { RunFrame(); n++; }
			return n;
		}

		internal static void RequestQuit() => quitRequested = true;

		static MonoBehaviour[] Snapshot() => behaviours.ToArray();

		internal static void Register(MonoBehaviour b) => behaviours.Add(b);

		// The engine's messages: a method of that name with no parameters, of any access, on the script's class or a base.
		internal static void Send(MonoBehaviour b, string name)
		{
			MethodInfo m;
			lock (methods)
				if (!methods.TryGetValue((b.GetType(), name), out m))
				{
					for (var t = b.GetType(); t != null && m == null; t = t.BaseType)
						m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
					methods[(b.GetType(), name)] = m;
				}
			try
			{
				// The return value is dropped, so a Start or other message written as an
				// IEnumerator runs none of its body here, where Unity would run it as a coroutine.
				m?.Invoke(b, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			foreach (var g in Subtree(go))
				foreach (var b in g.components.OfType<MonoBehaviour>().ToArray())
					if (nowActive) Wake(b);
					else if (b.awoken)
					{
						if (b.enabled) Send(b, "OnDisable");
						StopCoroutines(b, null);
					}
		}

		// The objects under go whose own flag is on, i.e. those that follow go's state in the hierarchy.
		static IEnumerable<GameObject> Subtree(GameObject go)
		{
			yield return go;
			foreach (var child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf)
					foreach (var g in Subtree(child.gameObject)) yield return g;
		}

		internal static void ScheduleDestroy(Object obj, float at)
		{
			if (!doomed.Any(d => ReferenceEquals(d.obj, obj))) doomed.Add((obj, at));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				var tree = AllBelow(go).ToList();
				foreach (var g in tree)
					foreach (var b in g.components.OfType<MonoBehaviour>().ToArray())
						if (b.awoken && b.enabled && g.activeInHierarchy) Send(b, "OnDisable");
				foreach (var g in tree)
					foreach (var b in g.components.OfType<MonoBehaviour>().ToArray())
						if (b.awoken) Send(b, "OnDestroy");
				go.transform.parent?.children.Remove(go.transform);
				foreach (var g in tree)
				{
					foreach (var c in g.components) Forget(c);
					g.destroyed = true;
					GameObject.all.Remove(g);
				}
			}
			else if (obj is Component c && !(c is Transform))
			{
				if (c is MonoBehaviour b && b.awoken)
				{
					if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnDisable");
					Send(b, "OnDestroy");
				}
				c.gameObject.components.Remove(c);
				Forget(c);
			}
			else obj.destroyed = true;
		}

		static IEnumerable<GameObject> AllBelow(GameObject go) =>
			new[] { go }.Concat(go.transform.children.ToArray().SelectMany(c => AllBelow(c.gameObject)));

		static void Forget(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour b)
			{
				behaviours.Remove(b);
				StopCoroutines(b, null);
				CancelInvoke(b, null);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var r = new Routine { owner = owner, handle = new Coroutine(routine) };
			routines.Add(r);
			Step(r);
			return r.handle;
		}

		static void Step(Routine r)
		{
			r.steppedFrame = Time.frameCount;
			r.waitFor = null;
			while (!r.stopped)
			{
				bool more;
				try { more = r.handle.routine.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); more = false; }
				if (!more)
				{
					r.handle.done = true;
					routines.Remove(r);
					foreach (var parent in routines.Where(p => p.waitFor == r.handle).ToArray()) Step(parent);
					return;
				}
				switch (r.handle.routine.Current)
				{
					case WaitForSeconds w: r.resumeAt = Time.time + w.seconds; return;
					case Coroutine c when !c.done: r.waitFor = c; return;
					case Coroutine _: continue;
					case IEnumerator e:
						var child = StartCoroutine(r.owner, e);
						if (child == null) return;
						if (child.done) continue;
						r.waitFor = child;
						return;
					// Any other yielded value, null included, waits until the next frame's resume
					// step here, where Unity gives WaitForEndOfFrame and WaitForFixedUpdate their
					// own points in the frame.
					default: return;
				}
			}
		}

		static void ResumeRoutines()
		{
			foreach (var r in routines.ToArray())
				if (!r.stopped && r.steppedFrame != Time.frameCount
					&& (r.waitFor == null || r.waitFor.done) && r.resumeAt <= Time.time)
					Step(r);
		}

		internal static void StopCoroutines(MonoBehaviour owner, object which)
		{
			foreach (var r in routines.Where(r => ReferenceEquals(r.owner, owner) && (which == null || which == r.handle || which == r.handle.routine)).ToArray())
			{
				r.stopped = true;
				routines.Remove(r);
			}
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time, float rate) =>
			invocations.Add(new Invocation { owner = owner, method = method, at = Time.time + time, rate = rate });

		internal static void CancelInvoke(MonoBehaviour owner, string method) =>
			invocations.RemoveAll(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));
	}
}
