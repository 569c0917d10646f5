/*
 * Builds, combines and tidies orientation matrices. CalculateRotations turns a rotation vector
 * into one step's turn, Mul adds that turn to a body's orientation, and orthonormalize pulls the
 * float product back to a pure rotation. Entries are floats, while inverse, CalculateRotations and
 * the vector product work in double and round back. The matrix-vector operator treats the vector
 * as a column, which Simulator uses with inertia tensors.
 */
namespace PoolPhysics.Math {
    /// <summary>
    /// 3x3 float matrix, M{row}{column}. Orientations use the row-vector form (v' = v * M), so
    /// their rows are the body axes.
    /// </summary>
    public struct Matrix3x3 {
        public float M11, M12, M13, M21, M22, M23, M31, M32, M33;

        public static Matrix3x3 Identity { get { return new Matrix3x3 { M11 = 1, M22 = 1, M33 = 1 }; } }

        public float this[int row, int column] {
            get {
                // The pair is flattened to row*3+column, and only that flat index is
                // range-checked.
                switch (row * 3 + column) {
                    case 0: return M11; case 1: return M12; case 2: return M13;
                    case 3: return M21; case 4: return M22; case 5: return M23;
                    case 6: return M31; case 7: return M32; case 8: return M33;
                    default: throw new System.IndexOutOfRangeException();
                }
            }
            set {
                switch (row * 3 + column) {
                    case 0: M11 = value; break; case 1: M12 = value; break; case 2: M13 = value; break;
                    case 3: M21 = value; break; case 4: M22 = value; break; case 5: M23 = value; break;
                    case 6: M31 = value; break; case 7: M32 = value; break; case 8: M33 = value; break;
                    default: throw new System.IndexOutOfRangeException();
                }
            }
        }

        public static void Mul(ref Matrix3x3 a, ref Matrix3x3 b, out Matrix3x3 result) {
            // Computes a·b in row-vector form, so the result applies a first and then b. result
            // must be a variable other than a and b, because it is cleared before they are read.
            result = new Matrix3x3();
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    result[i, j] = a[i, 0] * b[0, j] + a[i, 1] * b[1, j] + a[i, 2] * b[2, j];
        }

        /// <summary>
        /// Multiplies as (a·b)·c through a temporary, so the turns apply in the order a, b, c.
        /// </summary>
        public static void Mul(ref Matrix3x3 a, ref Matrix3x3 b, ref Matrix3x3 c, out Matrix3x3 result) {
            Matrix3x3 ab;
            Mul(ref a, ref b, out ab);
            Mul(ref ab, ref c, out result);
        }

        /// <summary>
        /// Swaps the mirrored entries in place; for a pure rotation this gives its inverse.
        /// </summary>
        public void transpose() {
            float t = M12; M12 = M21; M21 = t;
            t = M13; M13 = M31; M31 = t;
            t = M23; M23 = M32; M32 = t;
        }

        /// <summary>
        /// Sets this matrix to the inverse of m (via the adjugate); m must not be singular.
        /// </summary>
        public void inverse(Matrix3x3 m) {
            // c11, c12 and c13 are the first row's cofactors, and the determinant expands along
            // that row. For diag(2,4,5), c11=20 and det=40, giving diag(0.5,0.25,0.2). m is passed
            // by value, so x.inverse(x) reads an unchanged copy.
            double c11 = (double)m.M22 * m.M33 - (double)m.M23 * m.M32;
            double c12 = (double)m.M23 * m.M31 - (double)m.M21 * m.M33;
            double c13 = (double)m.M21 * m.M32 - (double)m.M22 * m.M31;
            double inv = 1 / (m.M11 * c11 + m.M12 * c12 + m.M13 * c13);
            M11 = (float)(c11 * inv);
            M12 = (float)(((double)m.M13 * m.M32 - (double)m.M12 * m.M33) * inv);
            M13 = (float)(((double)m.M12 * m.M23 - (double)m.M13 * m.M22) * inv);
            M21 = (float)(c12 * inv);
            M22 = (float)(((double)m.M11 * m.M33 - (double)m.M13 * m.M31) * inv);
            M23 = (float)(((double)m.M13 * m.M21 - (double)m.M11 * m.M23) * inv);
            M31 = (float)(c13 * inv);
            M32 = (float)(((double)m.M12 * m.M31 - (double)m.M11 * m.M32) * inv);
            M33 = (float)(((double)m.M11 * m.M22 - (double)m.M12 * m.M21) * inv);
        }

        /// <summary>
        /// Sets this matrix to the turn by |rotation| radians about the rotation vector, in row
        /// form.
        /// </summary>
        public void CalculateRotations(Vector3d rotation) {
            double angle = rotation.magnitude;
            this = Identity;
            // A zero vector gives the identity and avoids dividing by zero below.
            if (angle == 0) return;
            // Rodrigues' formula in row form with a unit axis. For (0,0,π/2), c=0 and s=1, so
            // M12=1 and M21=-1, and the row vector (1,0,0) maps to (0,1,0): a counter-clockwise
            // quarter turn about z.
            double x = rotation.x / angle, y = rotation.y / angle, z = rotation.z / angle;
            double c = System.Math.Cos(angle), s = System.Math.Sin(angle), t = 1 - c;
            M11 = (float)(c + t * x * x); M12 = (float)(t * x * y + s * z); M13 = (float)(t * x * z - s * y);
            M21 = (float)(t * x * y - s * z); M22 = (float)(c + t * y * y); M23 = (float)(t * y * z + s * x);
            M31 = (float)(t * x * z + s * y); M32 = (float)(t * y * z - s * x); M33 = (float)(c + t * z * z);
        }

        /// <summary>
        /// Makes the rows unit length and square to each other again, undoing the drift that float
        /// rounding adds to a product of many turns.
        /// </summary>
        public void orthonormalize() {
            // Gram-Schmidt: row one keeps its direction, row two loses its part along row one, and
            // row three is rebuilt as their cross product, so the frame stays right-handed.
            var a = new Vector3d(M11, M12, M13);
            a = a * (1 / a.magnitude);
            var b = new Vector3d(M21, M22, M23);
            b = b - a * a.Dot(ref b);
            b = b * (1 / b.magnitude);
            var c = a.Cross(ref b);
            M11 = (float)a.x; M12 = (float)a.y; M13 = (float)a.z;
            M21 = (float)b.x; M22 = (float)b.y; M23 = (float)b.z;
            M31 = (float)c.x; M32 = (float)c.y; M33 = (float)c.z;
        }

        public static Matrix3x3 operator *(Matrix3x3 m, float k) {
            // m is a copy, so the caller's matrix is unchanged; i/3 and i%3 step through rows and
            // columns, so i=5 is M23.
            for (int i = 0; i < 9; i++) m[i / 3, i % 3] *= k;
            return m;
        }

        /// <summary>
        /// Treats v as a column (m·v), unlike the row form that orientations use; the two agree for
        /// symmetric matrices such as inertia tensors.
        /// </summary>
        public static Vector3d operator *(Matrix3x3 m, Vector3d v) {
            return new Vector3d(m.M11 * v.x + m.M12 * v.y + m.M13 * v.z,
                                m.M21 * v.x + m.M22 * v.y + m.M23 * v.z,
                                m.M31 * v.x + m.M32 * v.y + m.M33 * v.z);
        }
    }
}
