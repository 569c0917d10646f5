/*
 * Holds a 2D double vector with value semantics: the arithmetic operators return new vectors,
 * while Normalize edits in place.
 */
namespace PoolPhysics.Math {
    /// <summary>
    /// Point or direction on the table plane.
    /// </summary>
    public struct Vector2d {
        public double x;
        public double y;

        public Vector2d(double x, double y) {
            this.x = x;
            this.y = y;
        }

        public static Vector2d zero { get { return new Vector2d(0, 0); } }

        /// <summary>
        /// The squared length avoids a square root; Circle compares it with squared radii.
        /// </summary>
        public double sqrMagnitude { get { return x * x + y * y; } }
        public double magnitude { get { return System.Math.Sqrt(sqrMagnitude); } }

        public double Dot(ref Vector2d v) { return x * v.x + y * v.y; }

        /// <summary>
        /// Scales to length 1; a zero vector stays zero.
        /// </summary>
        public void Normalize() {
            // Normalize changes this value in place, so calling it on a struct read from a
            // property changes only a copy.
            double m = magnitude;
            if (m > 0) { x /= m; y /= m; }
        }

        /// <summary>
        /// Counter-clockwise by the given degrees.
        /// </summary>
        public Vector2d RotateDeg(double degrees) {
            // Turning (1,0) by 90 gives (cos 90°, sin 90°), about (0,1); negative degrees turn
            // clockwise.
            double a = degrees * System.Math.PI / 180, c = System.Math.Cos(a), s = System.Math.Sin(a);
            return new Vector2d(x * c - y * s, x * s + y * c);
        }

        public static Vector2d operator +(Vector2d a, Vector2d b) { return new Vector2d(a.x + b.x, a.y + b.y); }
        public static Vector2d operator -(Vector2d a, Vector2d b) { return new Vector2d(a.x - b.x, a.y - b.y); }
        public static Vector2d operator *(Vector2d a, double k) { return new Vector2d(a.x * k, a.y * k); }
    }
}
