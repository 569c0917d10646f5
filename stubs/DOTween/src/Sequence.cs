// Replacement of the tween library's Sequence, for running the scripts outside the engine.
using System.Collections.Generic;

namespace DG.Tweening
{
	// Tweens and callbacks placed on a timeline; each render moves the nested tweens and fires the callbacks passed.
	public sealed class Sequence : Tween
	{
		sealed class Item
		{
			public float at;
			public Tween tween;
			public TweenCallback callback;
			public bool fired;
		}

		readonly List<Item> items = new List<Item>();
		float lastTweenAt;

		internal Sequence() { }

		void Add(float at, Tween tween, TweenCallback callback)
		{
			int i = items.Count;
			while (i > 0 && items[i - 1].at > at) i--;
			items.Insert(i, new Item { at = at, tween = tween, callback = callback });
			if (tween != null)
			{
				tween.parent = this;
				lastTweenAt = at;
				at += tween.delay + tween.FullDuration;
			}
			if (at > duration) duration = at;
		}

		public Sequence Append(Tween t) { Add(duration, t, null); return this; }
		public Sequence Join(Tween t) { Add(lastTweenAt, t, null); return this; }
		public Sequence Insert(float atPosition, Tween t) { Add(atPosition, t, null); return this; }
		public Sequence AppendInterval(float interval) { duration += interval; return this; }
		public Sequence AppendCallback(TweenCallback callback) { Add(duration, null, callback); return this; }
		public Sequence InsertCallback(float atPosition, TweenCallback callback) { Add(atPosition, null, callback); return this; }

		internal override void Startup() { }

		/// <summary>
		/// The loop number and the ease are ignored here, so an odd Yoyo loop replays forward and
		/// SetEase has no effect. DOTween plays a Sequence's odd Yoyo loops backwards and eases its
		/// whole timeline.
		/// </summary>
		internal override void Render(float pos, int loop)
		{
			int v = version;
			foreach (var item in items.ToArray())
			{
				if (item.at > pos) break;
				if (item.tween != null)
				{
					if (!item.tween.complete) item.tween.GotoRaw(pos - item.at);
				}
				else if (!item.fired)
				{
					item.fired = true;
					item.callback();
				}
				if (!active || v != version) return;
			}
		}

		internal override void ResetLoop()
		{
			foreach (var item in items)
			{
				item.fired = false;
				item.tween?.ResetState();
			}
		}

		internal override void ResetState()
		{
			base.ResetState();
			ResetLoop();
		}

		internal override void RenderStart()
		{
			for (int i = items.Count - 1; i >= 0; i--) items[i].tween?.RenderStart();
		}
	}
}
