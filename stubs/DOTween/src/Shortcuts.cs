// Replacement of the tween library's DO* shortcuts on engine objects, for running the scripts outside the engine.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		static readonly System.Random random = new System.Random();

		static Tweener On(Tween t, object target)
		{
			t.target = target;
			return (Tweener)t;
		}

		static Tweener Float(object target, DOGetter<float> get, DOSetter<float> set, float end, float d) => On(DOTween.To(get, set, end, d), target);
		static Tweener Vector(object target, DOGetter<Vector3> get, DOSetter<Vector3> set, Vector3 end, float d, Func<Vector3, Vector3, float, Vector3> lerp = null) =>
			On(new TweenerCore<Vector3, Vector3, VectorOptions>(get, set, end, d, lerp ?? ValueLerp.Vector3), target);

		static Vector3 X(Vector3 v, float x) { v.x = x; return v; }
		static Vector3 Y(Vector3 v, float y) { v.y = y; return v; }
		static Vector2 X(Vector2 v, float x) { v.x = x; return v; }
		static Vector2 Y(Vector2 v, float y) { v.y = y; return v; }
		static Color A(Color c, float a) { c.a = a; return c; }

		public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) => Vector(t, () => t.position, v => t.position = v, endValue, duration);
		public static Tweener DOMoveX(this Transform t, float endValue, float duration) => Float(t, () => t.position.x, x => t.position = X(t.position, x), endValue, duration);
		public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) => Vector(t, () => t.localPosition, v => t.localPosition = v, endValue, duration);
		public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration) => Float(t, () => t.localPosition.x, x => t.localPosition = X(t.localPosition, x), endValue, duration);
		public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration) => Float(t, () => t.localPosition.y, y => t.localPosition = Y(t.localPosition, y), endValue, duration);
		public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) => Vector(t, () => t.localScale, v => t.localScale = v, endValue, duration);
		public static Tweener DOScale(this Transform t, float endValue, float duration) => t.DOScale(new Vector3(endValue, endValue, endValue), duration);

		// Each angle turns the short way round to its end.
		public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
			Vector(t, () => t.eulerAngles, v => t.eulerAngles = v, endValue, duration, (s, e, k) =>
				new Vector3(s.x + Mathf.DeltaAngle(s.x, e.x) * k, s.y + Mathf.DeltaAngle(s.y, e.y) * k, s.z + Mathf.DeltaAngle(s.z, e.z) * k));

		// Swings along the strength, vibrato times a second, fading out and ending where it began.
		public static Tweener DOShakePosition(this Transform t, float duration, Vector3 strength, int vibrato = 10) =>
			Vector(t, () => t.localPosition, v => t.localPosition = v, strength, duration, (s, e, k) =>
				k >= 1 ? s : s + strength * ((1 - k) * (float)Math.Sin(2 * Math.PI * vibrato * duration * k)));

		// Passes through the points in order from where the transform starts, straight or on a Catmull-Rom curve.
		public static Tweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D) =>
			Vector(t, () => t.position, v => t.position = v, path.Length > 0 ? path[path.Length - 1] : t.position, duration, (s, e, k) =>
			{
				if (path.Length == 0) return s;
				// Time is split evenly between the segments, whatever their lengths, so the speed
				// changes from segment to segment. DOTween instead spreads time along the path's
				// length to keep the speed even.
				float u = Mathf.Clamp01(k) * path.Length;
				int i = Math.Min((int)u, path.Length - 1);
				float f = u - i;
				Vector3 P(int j) => j < 0 ? s : path[Math.Min(j, path.Length - 1)];
				Vector3 p0 = P(i - 2), p1 = P(i - 1), p2 = P(i), p3 = P(i + 1);
				if (pathType == PathType.Linear) return ValueLerp.Vector3(p1, p2, f);
				float f2 = f * f, f3 = f2 * f;
				return 0.5f * (2 * p1 + (p2 - p0) * f + (2 * p0 - 5 * p1 + 4 * p2 - p3) * f2 + (3 * p1 - p0 - 3 * p2 + p3) * f3);
			});

		public static Tweener DOAnchorPos(this RectTransform t, Vector2 endValue, float duration) =>
			On(DOTween.To(() => t.anchoredPosition, v => t.anchoredPosition = v, endValue, duration), t);
		public static Tweener DOAnchorPosX(this RectTransform t, float endValue, float duration) => Float(t, () => t.anchoredPosition.x, x => t.anchoredPosition = X(t.anchoredPosition, x), endValue, duration);
		public static Tweener DOAnchorPosY(this RectTransform t, float endValue, float duration) => Float(t, () => t.anchoredPosition.y, y => t.anchoredPosition = Y(t.anchoredPosition, y), endValue, duration);

		public static Tweener DOFade(this Graphic g, float endValue, float duration) => Float(g, () => g.color.a, a => g.color = A(g.color, a), endValue, duration);
		public static Tweener DOFade(this SpriteRenderer r, float endValue, float duration) => Float(r, () => r.color.a, a => r.color = A(r.color, a), endValue, duration);
		public static Tweener DOFade(this CanvasGroup g, float endValue, float duration) => Float(g, () => g.alpha, a => g.alpha = a, endValue, duration);
		public static Tweener DOColor(this Graphic g, Color endValue, float duration) => On(DOTween.To(() => g.color, c => g.color = c, endValue, duration), g);
		public static Tweener DOOffset(this Material m, Vector2 endValue, float duration) => On(DOTween.To(() => m.mainTextureOffset, v => m.mainTextureOffset = v, endValue, duration), m);

		// Writes the new text over the old one from the left; with scrambling, the part not yet written shows random letters.
		public static Tweener DOText(this Text text, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None) =>
			On(new TweenerCore<string, string, StringOptions>(() => text.text, v => text.text = v, endValue ?? "", duration, (s, e, k) =>
			{
				// The richTextEnabled argument is ignored, so a rich-text tag is written out one
				// letter at a time. When that argument is true, DOTween writes each tag whole.
				int n = Math.Max(0, Math.Min(e.Length, (int)(e.Length * k)));
				if (scrambleMode == ScrambleMode.None) return e.Substring(0, n) + (s.Length > n ? s.Substring(n) : "");
				var chars = e.ToCharArray();
				// Scrambling here draws only capital letters A to Z, while DOTween's
				// ScrambleMode.All also uses lowercase letters and digits.
				for (int i = n; i < chars.Length; i++) chars[i] = (char)('A' + random.Next(26));
				return new string(chars);
			}), text);

		// Kills the top-level tweens whose target is this object; returns how many.
		public static int DOKill(this UnityEngine.Object target, bool complete = false) => DOTween.Kill(target, complete);
	}
}
