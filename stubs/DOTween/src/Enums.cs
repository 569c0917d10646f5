// Replacement of the tween library's enums, callbacks and option types, for running the scripts outside the engine.
using System;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	/// <summary>
	/// LoopType here lacks the Incremental loop type that DOTween also offers.
	/// </summary>
	public enum LoopType { Restart, Yoyo }
	public enum RotateMode { Fast }
	public enum PathType { Linear, CatmullRom }
	public enum PathMode { Full3D }
	public enum ScrambleMode { None, All }

	/// <summary>
	/// Only these nine eases exist in this stub; DOTween also defines others, such as InQuad,
	/// OutElastic and Flash.
	/// </summary>
	public enum Ease { Linear, OutSine, InOutSine, OutQuad, InOutQuad, InOutCubic, OutBack, InBounce, OutBounce }

	static class Easing
	{
		public static float Evaluate(Ease ease, float t)
		{
			switch (ease)
			{
				case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
				case Ease.InOutSine: return (float)(1 - Math.Cos(t * Math.PI)) / 2;
				case Ease.OutQuad: return 1 - (1 - t) * (1 - t);
				case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
				case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - 4 * (1 - t) * (1 - t) * (1 - t);
				case Ease.OutBack: { const float s = 1.70158f; float u = t - 1; return 1 + u * u * ((s + 1) * u + s); }
				case Ease.InBounce: return 1 - Bounce(1 - t);
				case Ease.OutBounce: return Bounce(t);
				default: return t;
			}
		}

		static float Bounce(float t)
		{
			if (t < 1 / 2.75f) return 7.5625f * t * t;
			if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
			if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + 0.984375f;
		}
	}
}

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T value);
}

namespace DG.Tweening.Plugins.Options
{
	public struct NoOptions { }
	public struct FloatOptions { }
	public struct VectorOptions { }
	public struct StringOptions { }
	public struct ColorOptions { }
}
