// Replacement of the tween library's Tween, Tweener and TweenerCore, for running the scripts outside the engine.
using System;
using DG.Tweening.Core;

namespace DG.Tweening
{
	// A tween's clock: raw time (delay included) is turned into a loop and a position in it, rendered by the subclass.
	public abstract class Tween
	{
		public object target;
		internal float delay, duration, position;
		internal int loops = 1, completedLoops, version;
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad;
		internal bool autoKill = true, independent, playing = true, active = true, started, complete;
		internal Sequence parent;
		internal TweenCallback onStart, onUpdate, onStepComplete, onComplete, onKill, onPause;
		internal float raw;

		internal Tween() => TweenManager.Add(this);

		internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * loops;

		internal abstract void Startup();
		internal abstract void Render(float pos, int loop);
		internal virtual void ResetLoop() { }
		internal virtual void RenderStart() { }

		internal virtual void ResetState()
		{
			raw = position = 0;
			completedLoops = 0;
			complete = false;
		}

		internal void Advance(float dt)
		{
			if (playing && !complete) GotoRaw(raw + dt);
		}

		internal void GotoRaw(float t)
		{
			raw = t;
			if (t < delay || !active || complete) return;
			int v = version;
			if (!started)
			{
				started = true;
				Startup();
				onStart?.Invoke();
				if (Stale(v)) return;
			}
			float e = t - delay;
			bool done = loops >= 0 && (duration <= 0 || e >= duration * loops);
			int loop = done ? Math.Max(loops, 1) - 1 : duration <= 0 ? 0 : (int)(e / duration);
			float pos = done ? duration : duration <= 0 ? 0 : e - loop * duration;
			while (completedLoops < loop)
			{
				Render(duration, completedLoops);
				if (Stale(v)) return;
				completedLoops++;
				ResetLoop();
				onStepComplete?.Invoke();
				if (Stale(v)) return;
			}
			position = pos;
			Render(pos, loop);
			if (Stale(v)) return;
			onUpdate?.Invoke();
			if (Stale(v) || !done) return;
			complete = true;
			playing = false;
			try
			{
				onStepComplete?.Invoke();
				if (active) onComplete?.Invoke();
			}
			finally
			{
				if (autoKill && parent == null) Kill(false);
			}
		}

		bool Stale(int v) => !active || v != version;

		internal void Kill(bool complete)
		{
			if (!active) return;
			if (complete) Complete();
			if (!active) return;
			active = playing = false;
			onKill?.Invoke();
		}

		internal void Complete()
		{
			if (active && !this.complete && loops >= 0) GotoRaw(delay + FullDuration);
		}

		internal void Pause()
		{
			if (!active || !playing) return;
			playing = false;
			onPause?.Invoke();
		}

		internal void Rewind(bool play, bool includeDelay)
		{
			if (!active) return;
			version++;
			RenderStart();
			ResetState();
			if (!includeDelay) raw = delay;
			playing = play;
		}
	}

	public abstract class Tweener : Tween
	{
		internal Tweener() { }

		internal abstract void Apply(float eased);
		internal abstract void SetFrom();

		internal override void Render(float pos, int loop)
		{
			if (target is UnityEngine.Object o && !o)
			{
				if (parent == null) Kill(false);
				return;
			}
			float t = duration > 0 ? pos / duration : 1;
			// LoopType.Incremental plays like Restart here; in DOTween each loop carries on from
			// where the last one ended.
			if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1 - t;
			Apply(Easing.Evaluate(ease, t));
		}

		internal override void RenderStart()
		{
			if (started) Apply(0);
		}

		public abstract Tweener ChangeEndValue(object newEndValue, float newDuration = -1, bool snapStartValue = false);
	}
}

namespace DG.Tweening.Core
{
	// A tween of one value read through a getter and written through a setter; the start is read when the tween starts.
	public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
	{
		internal T2 startValue, endValue;
		readonly DOGetter<T1> getter;
		readonly DOSetter<T1> setter;
		readonly Func<T2, T2, float, T1> lerp;
		bool isFrom;

		internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration, Func<T2, T2, float, T1> lerp)
		{
			this.getter = getter;
			this.setter = setter;
			this.endValue = endValue;
			this.duration = duration;
			this.lerp = lerp;
		}

		T2 Read() => (T2)(object)getter();

		internal override void Startup()
		{
			if (!isFrom) startValue = Read();
		}

		internal override void Apply(float eased) => setter(lerp(startValue, endValue, eased));

		internal override void SetFrom()
		{
			isFrom = true;
			startValue = endValue;
			endValue = Read();
			Apply(0);
		}

		// Keeps the delay already waited; the tween then runs again from its start.
		public override Tweener ChangeEndValue(object newEndValue, float newDuration = -1, bool snapStartValue = false)
		{
			if (!active) return this;
			endValue = (T2)newEndValue;
			if (newDuration > 0) duration = newDuration;
			if (snapStartValue) startValue = Read();
			float waited = Math.Min(raw, delay);
			version++;
			ResetState();
			raw = waited;
			return this;
		}
	}
}
