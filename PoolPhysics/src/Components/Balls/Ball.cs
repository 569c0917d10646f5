/*
 * Models one ball for the physics code. Its geometry lives in circle, its motion in body and its
 * hit counts in ballLogic, and the properties read through to these. Position writes both circle
 * and body, and Serialize turns the ball into JSON with its orientation as nine named entries.
 */
using PoolPhysics.Balls;
using PoolPhysics.Math;
using PoolPhysics.Physics;

namespace PoolPhysics.Components.Balls {
    /// <summary>
    /// A ball: its circle on the table, its rigid body and its hit record. Position keeps the
    /// circle centre and the body position together.
    /// </summary>
    public class Ball : IIdentifiable {
        public Circle circle;
        public RigidBody body;
        public BallLogic ballLogic = new BallLogic();

        public uint Id { get; set; }
        public BallType BallType { get; set; }
        /// <summary>
        /// Damage the ball deals to parts with hit points.
        /// </summary>
        public uint Power { get; set; }
        public bool IsEliminated { get; set; }
        public Protections Protections { get; private set; }

        public Ball(Circle circle, RigidBody body) {
            this.circle = circle;
            this.body = body;
            Protections = new Protections();
            // Assigning through Position moves the rigid body to the circle's centre, so both
            // agree from construction.
            Position = circle.Center;
        }

        public Vector2d Position {
            get { return circle.Center; }
            set {
                circle.Center = value;
                body.Position(ref value);
            }
        }

        public double X { get { return circle.Center.x; } }
        public double Y { get { return circle.Center.y; } }
        public double Diameter { get { return circle.Diameter; } }
        public int HitBallCount { get { return ballLogic.HitBallCount; } }
        public int HitBandCount { get { return ballLogic.HitBandCount; } }

        /// <summary>
        /// Orientation as shown: offsetRotation then rotation, in row form.
        /// </summary>
        private Matrix3x3 Orientation {
            get {
                Matrix3x3 m;
                Matrix3x3.Mul(ref body.pd.offsetRotation, ref body.pd.rotation, out m);
                return m;
            }
        }

        public float[,] RotationMatrix {
            get {
                Matrix3x3 m = Orientation;
                var result = new float[3, 3];
                // i runs over the nine cells row by row: row i / 3, column i % 3, so i = 5 fills
                // row 1, column 2.
                for (int i = 0; i < 9; i++) result[i / 3, i % 3] = m[i / 3, i % 3];
                return result;
            }
        }

        public JSON Serialize() {
            // Orientation is computed once here and read for all nine entries.
            Matrix3x3 m = Orientation;
            var rotation = new JSON();
            // Keys are one-based, row then column: i = 0 gives "M11" and i = 5 gives "M23".
            for (int i = 0; i < 9; i++) rotation["M" + (i / 3 + 1) + (i % 3 + 1)] = JSONSerializer.Serialize(m[i / 3, i % 3]);
            // The keys Circle and IsEliminated match those that TableTutorialModel.SetupTable
            // edits in a saved board. The ball type is written as its integer value.
            return new JSON {
                ["Id"] = JSONSerializer.Serialize(Id),
                ["Type"] = JSONSerializer.Serialize((int)BallType),
                ["Circle"] = circle.Serialize(),
                ["Mass"] = JSONSerializer.Serialize(body.ps.mass),
                ["Power"] = JSONSerializer.Serialize(Power),
                ["IsEliminated"] = JSONSerializer.Serialize(IsEliminated),
                ["Protections"] = Protections.Serialize(),
                ["Rotation"] = rotation
            };
        }
    }
}
