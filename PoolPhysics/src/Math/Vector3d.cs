/*
 * Holds a 3D double vector for velocities, momenta and rotation vectors. The operators return new
 * values, and scaling accepts the scalar on either side.
 */
namespace PoolPhysics.Math {
    /// <summary>
    /// Body-state vector; z points up from the table plane.
    /// </summary>
    public struct Vector3d {
        public double x;
        public double y;
        public double z;

        public Vector3d(double x, double y, double z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3d zero { get { return new Vector3d(0, 0, 0); } }
        /// <summary>
        /// Zero is the same value as zero under a second name.
        /// </summary>
        public static Vector3d Zero { get { return zero; } }

        public double magnitude { get { return System.Math.Sqrt(x * x + y * y + z * z); } }

        public double Dot(ref Vector3d v) { return x * v.x + y * v.y + z * v.z; }

        public Vector3d Cross(ref Vector3d v) {
            // Right-handed: (1,0,0)×(0,1,0) gives (0,0,1), and the result is perpendicular to both
            // inputs.
            return new Vector3d(y * v.z - z * v.y, z * v.x - x * v.z, x * v.y - y * v.x);
        }

        public static Vector3d operator +(Vector3d a, Vector3d b) { return new Vector3d(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3d operator -(Vector3d a, Vector3d b) { return new Vector3d(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3d operator *(Vector3d a, double k) { return new Vector3d(a.x * k, a.y * k, a.z * k); }
        public static Vector3d operator *(double k, Vector3d a) { return new Vector3d(a.x * k, a.y * k, a.z * k); }
    }
}
