// Replacement of the tween library's entry points (DOTween, DOVirtual) and of its driver, for running the scripts outside the engine.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		public static Sequence Sequence() => new Sequence();

		public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
			new TweenerCore<float, float, FloatOptions>(getter, setter, endValue, duration, ValueLerp.Float);

		public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration) =>
			new TweenerCore<int, int, NoOptions>(getter, setter, endValue, duration, ValueLerp.Int);

		public static TweenerCore<Vector2, Vector2, VectorOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration) =>
			new TweenerCore<Vector2, Vector2, VectorOptions>(getter, setter, endValue, duration, ValueLerp.Vector2);

		public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
			new TweenerCore<Vector3, Vector3, VectorOptions>(getter, setter, endValue, duration, ValueLerp.Vector3);

		public static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) =>
			new TweenerCore<Color, Color, ColorOptions>(getter, setter, endValue, duration, ValueLerp.Color);

		// Only the alpha moves; the other channels keep whatever the getter reads at each step.
		public static TweenerCore<Color, Color, ColorOptions> ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration) =>
			new TweenerCore<Color, Color, ColorOptions>(getter, setter, new Color(0, 0, 0, endValue), duration, (s, e, t) =>
			{
				var c = getter();
				c.a = s.a + (e.a - s.a) * t;
				return c;
			});

		/// <summary>
		/// In this stub a tween matches only when its target equals the argument, whereas DOTween's
		/// Kill also kills tweens whose id equals it.
		/// </summary>
		public static int Kill(object targetOrId, bool complete = false) => TweenManager.Kill(targetOrId, complete);

		// The tweens are plain objects here, so there is no pool to size.
		public static void SetTweensCapacity(int tweenersCapacity, int sequencesCapacity) { }
	}

	public static class DOVirtual
	{
		public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
		{
			var s = new Sequence().AppendInterval(delay);
			s.onStepComplete = callback;
			s.independent = ignoreTimeScale;
			return s;
		}
	}

	// Holds the top-level tweens; its hidden component advances them on each frame of the engine loop.
	static class TweenManager
	{
		static readonly List<Tween> tweens = new List<Tween>();
		static DOTweenComponent driver;

		internal static void Add(Tween t)
		{
			if (driver == null)
			{
				var go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				driver = go.AddComponent<DOTweenComponent>();
			}
			tweens.Add(t);
		}

		internal static void Update(float deltaTime, float unscaledDeltaTime)
		{
			foreach (var t in tweens.ToArray())
			{
				if (!t.active || t.parent != null) continue;
				try { t.Advance(t.independent ? unscaledDeltaTime : deltaTime); }
				catch (Exception e) { Debug.LogException(e); }
			}
			tweens.RemoveAll(t => !t.active || t.parent != null);
		}

		internal static int Kill(object targetOrId, bool complete)
		{
			int n = 0;
			foreach (var t in tweens.ToArray())
				if (t.active && t.parent == null && Equals(t.target, targetOrId))
				{
					t.Kill(complete);
					n++;
				}
			return n;
		}
	}
}

namespace DG.Tweening.Core
{
	public class DOTweenComponent : MonoBehaviour
	{
		void Update() => TweenManager.Update(Time.deltaTime, Time.unscaledDeltaTime);
	}
}

namespace DG.Tweening.Plugins.Core
{
	// How each value type moves from a start to an end at eased time t (t may overshoot 0..1).
	public static class ValueLerp
	{
		public static float Float(float a, float b, float t) => a + (b - a) * t;
		public static int Int(int a, int b, float t) => (int)Math.Round(a + (b - a) * (double)t);
		public static Vector2 Vector2(Vector2 a, Vector2 b, float t) => new Vector2(Float(a.x, b.x, t), Float(a.y, b.y, t));
		public static Vector3 Vector3(Vector3 a, Vector3 b, float t) => new Vector3(Float(a.x, b.x, t), Float(a.y, b.y, t), Float(a.z, b.z, t));
		public static Color Color(Color a, Color b, float t) => new Color(Float(a.r, b.r, t), Float(a.g, b.g, t), Float(a.b, b.b, t), Float(a.a, b.a, t));
	}
}
