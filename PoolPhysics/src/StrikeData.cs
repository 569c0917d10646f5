using PoolPhysics.Math;

namespace PoolPhysics {
    /// <summary>
    /// One cue strike. Alpha is the shot direction on the table (radians from +x), Angle the
    /// cue's tilt down to the table, HitPoint the tip's offset on the ball face in radii (x to the
    /// right of the shot line, y up). Force drives the ball, SpinForce the spin from an off-centre
    /// hit; both are in [0, 1].
    /// </summary>
    public class StrikeData {
        public int BallId;
        public Vector2d HitPoint;
        public double Force;
        public double SpinForce;
        public double Alpha;
        public double Angle;

        public StrikeData(int ballId, Vector2d hitPoint, double force, double spinForce, double alpha, double angle) {
            BallId = ballId;
            HitPoint = hitPoint;
            Force = force;
            SpinForce = spinForce;
            Alpha = alpha;
            Angle = angle;
        }
    }
}
