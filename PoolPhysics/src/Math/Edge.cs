/*
 * Stores a segment and finds the point on it nearest to a given point.
 */
namespace PoolPhysics.Math {
    /// <summary>
    /// Segment from p[0] to p[1].
    /// </summary>
    public struct Edge {
        public Vector2d[] p;

        public Edge(Vector2d a, Vector2d b) {
            p = new[] { a, b };
        }

        public Vector2d ClosestPoint(ref Vector2d point) {
            Vector2d d = p[1] - p[0], w = point - p[0];
            double len = d.sqrMagnitude;
            // The projection is clamped to 0..1: for segment (0,0)-(2,0) and point (3,1), t=1.5
            // clamps to 1, giving (2,0). A zero-length segment gives p[0].
            double t = len > 0 ? System.Math.Max(0, System.Math.Min(1, w.Dot(ref d) / len)) : 0;
            return p[0] + d * t;
        }
    }
}
