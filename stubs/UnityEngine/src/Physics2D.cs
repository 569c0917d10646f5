// Stand-in for the engine's 2D colliders and queries: plain geometry over the circle, box and
// polygon colliders of active objects (no simulation). In 3D, a raycast hits the nearest 3D collider, a unit box.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public abstract class Collider2D : Behaviour
	{
		public Bounds bounds
		{
			get
			{
				var pts = Outline();
				if (pts == null) { var (c, r) = Circle(); return new Bounds(c, new Vector3(2 * r, 2 * r)); }
				if (pts.Length == 0) return new Bounds(transform.position, Vector3.zero);
				Vector2 min = pts.Aggregate(Vector2.Min), max = pts.Aggregate(Vector2.Max);
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}

		// The world outline of a polygonal collider, or null for a circle.
		internal virtual Vector2[] Outline() => null;
		internal virtual (Vector2 center, float radius) Circle() => (transform.position, 0f);

		public bool OverlapPoint(Vector2 point) => Distance(point) <= 0f;

		// Distance from p to the shape; 0 inside.
		internal float Distance(Vector2 p)
		{
			var pts = Outline();
			if (pts == null) { var (c, r) = Circle(); return Mathf.Max(0f, Vector2.Distance(p, c) - r); }
			bool inside = false;
			float best = float.MaxValue;
			for (int i = 0, j = pts.Length - 1; i < pts.Length; j = i++)
			{
				Vector2 a = pts[j], b = pts[i];
				if ((b.y > p.y) != (a.y > p.y) && p.x < (a.x - b.x) * (p.y - b.y) / (a.y - b.y) + b.x) inside = !inside;
				best = Mathf.Min(best, Vector2.Distance(p, Geometry.Closest(a, b, p)));
			}
			return inside ? 0f : best;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;
		internal override (Vector2 center, float radius) Circle()
		{
			var s = transform.lossyScale;
			return (transform.position, radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)));
		}
	}

	// A unit square in the object's space.
	public class BoxCollider2D : Collider2D
	{
		internal override Vector2[] Outline() =>
			new[] { new Vector2(-0.5f, -0.5f), new Vector2(-0.5f, 0.5f), new Vector2(0.5f, 0.5f), new Vector2(0.5f, -0.5f) }
				.Select(c => (Vector2)transform.TransformPoint(c)).ToArray();
	}

	// Its points come with a scene; here it has none unless set, so nothing touches it.
	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points { get; set; } = new Vector2[0];
		internal override Vector2[] Outline() => points.Select(c => (Vector2)transform.TransformPoint(c)).ToArray();
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Vector2 point { get; internal set; }
		public Vector2 normal { get; internal set; }
		public Vector2 centroid { get; internal set; }
		internal float distance { get; set; }
		public Transform transform => collider == null ? null : collider.transform;
	}

	public static class Physics2D
	{
		static IEnumerable<Collider2D> Colliders() =>
			GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToArray();

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) =>
			Colliders().Where(c => c.Distance(point) <= radius).ToArray();

		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance) =>
			CircleCastAll(origin, 0f, direction, distance);

		// Sweeps a circle of the given radius along the ray; each collider is hit where the sweep first touches it.
		public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance)
		{
			var d = direction.normalized;
			var hits = new List<RaycastHit2D>();
			foreach (var c in Colliders())
			{
				float t;
				var pts = c.Outline();
				if (c.Distance(origin) <= radius) t = 0f;
				else if (pts == null) { var (cc, r) = c.Circle(); t = Geometry.RayCircle(origin, d, cc, r + radius); }
				else
				{
					t = float.PositiveInfinity;
					for (int i = 0, j = pts.Length - 1; i < pts.Length; j = i++)
						t = Mathf.Min(t, Geometry.RayCapsule(origin, d, pts[j], pts[i], radius));
				}
				if (t > distance) continue;
				var centroid = origin + d * t;
				var point = ClosestOn(c, centroid);
				var n = (centroid - point).normalized;
				hits.Add(new RaycastHit2D { collider = c, centroid = centroid, point = point, normal = n.sqrMagnitude == 0f ? d * -1f : n, distance = t });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		static Vector2 ClosestOn(Collider2D c, Vector2 p)
		{
			var pts = c.Outline();
			if (pts == null) { var (cc, r) = c.Circle(); return cc + (p - cc).normalized * r; }
			return Enumerable.Range(0, pts.Length).Select(i => Geometry.Closest(pts[i], pts[(i + 1) % pts.Length], p))
				.OrderBy(q => (q - p).sqrMagnitude).First();
		}
	}

	static class Geometry
	{
		public static Vector2 Closest(Vector2 a, Vector2 b, Vector2 p)
		{
			var ab = b - a;
			var len = ab.sqrMagnitude;
			return len == 0f ? a : a + ab * Mathf.Clamp01(Vector2.Dot(p - a, ab) / len);
		}

		// Distance along a unit ray to a circle, or infinity.
		public static float RayCircle(Vector2 o, Vector2 d, Vector2 c, float r)
		{
			var m = o - c;
			float b = Vector2.Dot(m, d), q = m.sqrMagnitude - r * r;
			var disc = b * b - q;
			if (disc < 0f) return float.PositiveInfinity;
			var t = -b - Mathf.Sqrt(disc);
			return t >= 0f ? t : float.PositiveInfinity;
		}

		// Distance along a unit ray to the points within r of segment ab, or infinity.
		public static float RayCapsule(Vector2 o, Vector2 d, Vector2 a, Vector2 b, float r)
		{
			var t = Mathf.Min(RayCircle(o, d, a, r), RayCircle(o, d, b, r));
			var n = new Vector2(a.y - b.y, b.x - a.x).normalized * r;
			return Mathf.Min(t, Mathf.Min(RaySegment(o, d, a + n, b + n), RaySegment(o, d, a - n, b - n)));
		}

		static float RaySegment(Vector2 o, Vector2 d, Vector2 a, Vector2 b)
		{
			var e = b - a;
			var den = d.x * e.y - d.y * e.x;
			if (Mathf.Abs(den) < 1E-9f) return float.PositiveInfinity;
			var w = a - o;
			float t = (w.x * e.y - w.y * e.x) / den, s = (w.x * d.y - w.y * d.x) / den;
			return t >= 0f && s >= 0f && s <= 1f ? t : float.PositiveInfinity;
		}
	}

	// A unit cube in the object's space.
	public class Collider : Component
	{
		// Distance along the ray to the cube, or infinity.
		internal float Cast(Ray ray)
		{
			Vector3 o = transform.InverseTransformPoint(ray.origin), d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z };
			float near = 0f, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(ds[i]) < 1E-9f) { if (Mathf.Abs(os[i]) > 0.5f) return float.PositiveInfinity; continue; }
				float a = (-0.5f - os[i]) / ds[i], b = (0.5f - os[i]) / ds[i];
				near = Mathf.Max(near, Mathf.Min(a, b));
				far = Mathf.Min(far, Mathf.Max(a, b));
			}
			return near <= far ? near : float.PositiveInfinity;
		}
	}

	public class Collision { }

	public struct Ray
	{
		internal Vector3 origin, direction;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			var hit = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>())
				.Select(c => (c, t: c.Cast(ray))).Where(h => h.t < float.PositiveInfinity).OrderBy(h => h.t).FirstOrDefault();
			hitInfo = new RaycastHit { collider = hit.c };
			return hit.c != null;
		}
	}
}
