// Replacement of the tween library's chained settings and controls on a tween, for running the scripts outside the engine.
namespace DG.Tweening
{
	public static class TweenExtensions
	{
		/// <summary>
		/// Like the other setters and callbacks here, this has no null or active check: a null
		/// tween throws and a killed tween still takes the value, where DOTween returns the tween
		/// unchanged.
		/// </summary>
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
		public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.independent = isIndependentUpdate; return t; }
		public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }

		public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
		{
			t.loops = loops;
			t.loopType = loopType;
			return t;
		}

		// The tween runs from the given value to the value the target has now, and jumps to the given value at once.
		public static T From<T>(this T t) where T : Tweener { t.SetFrom(); return t; }

		public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
		public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
		public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }
		public static T OnPause<T>(this T t, TweenCallback action) where T : Tween { t.onPause = action; return t; }

		public static T Play<T>(this T t) where T : Tween
		{
			if (t != null && t.active && !t.complete) t.playing = true;
			return t;
		}

		public static T Pause<T>(this T t) where T : Tween { t?.Pause(); return t; }
		public static void Kill(this Tween t, bool complete = false) => t?.Kill(complete);
		public static void Complete(this Tween t) => t?.Complete();
		public static void Restart(this Tween t, bool includeDelay = true) => t?.Rewind(true, includeDelay);
		public static bool IsActive(this Tween t) => t != null && t.active;
		public static bool IsPlaying(this Tween t) => t != null && t.active && t.playing;
		public static bool IsComplete(this Tween t) => t != null && t.active && t.complete;
		public static float Elapsed(this Tween t, bool includeLoops = true) => includeLoops ? t.completedLoops * t.duration + t.position : t.position;
	}
}
