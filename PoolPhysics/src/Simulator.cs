using System.Collections.Generic;
using PoolPhysics.Components;
using PoolPhysics.Components.Balls;
using PoolPhysics.Math;
using PoolPhysics.Physics;

namespace PoolPhysics {
    /// <summary>
    /// Steps a board at the world's fixed time step. In each step the board's parts tick and act
    /// on the balls, touching balls bounce off each other, and every ball on the table moves:
    /// while its contact point slips, cloth friction slows it and turns it towards rolling; once
    /// it rolls, rolling resistance slows it and its spin follows its speed.
    /// </summary>
    public class Simulator {
        private readonly ISimulatorBoard board;
        private readonly FastList<Ball> balls = new FastList<Ball>();
        /// <summary>
        /// Pairs of ball ids in touch after the last step and in this one: a touch starts with an
        /// overlap and lasts while the balls stay within 1e-4.
        /// </summary>
        private HashSet<ulong> touching = new HashSet<ulong>(), touchingNow = new HashSet<ulong>();
        private bool running;
        private uint step;

        public Simulator(ISimulatorBoard board) {
            this.board = board;
        }

        /// <summary>
        /// Starts a new shot: the step count and every ball's hit history begin again.
        /// </summary>
        public void StartSimulation() {
            step = 0;
            touching.Clear();
            for (int i = 0; i < board.Balls.Count; i++) board.Balls.RawArray[i].ballLogic.Zero();
            running = true;
        }

        /// <summary>
        /// Brings every ball to rest; steps do nothing until the next start or strike.
        /// </summary>
        public void StopSimulation() {
            running = false;
            for (int i = 0; i < board.Balls.Count; i++) board.Balls.RawArray[i].body.StopBody();
        }

        /// <summary>
        /// Starts a shot with the cue hitting the ball whose Id is the strike's BallId. The tip is
        /// elastic, so the impulse is 2 m_cue m_ball / (m_cue + m_ball) times the cue speed; Force
        /// scales what drives the ball along the table, SpinForce what turns it about the ball's
        /// centre from the hit point.
        /// </summary>
        public void Strike(StrikeData sd) {
            StartSimulation();
            Ball ball = board.Balls.Find(b => b.Id == sd.BallId);
            RigidBody body = ball.body;
            double mc = board.Cue.body.ps.mass, mb = body.ps.mass;
            double impulse = 2 * mc * mb / (mc + mb) * board.World.CueSpeed;
            double ca = System.Math.Cos(sd.Alpha), sa = System.Math.Sin(sd.Alpha);
            double ct = System.Math.Cos(sd.Angle), st = System.Math.Sin(sd.Angle);
            var dir = new Vector3d(ca * ct, sa * ct, -st);
            var right = new Vector3d(sa, -ca, 0);
            var up = right.Cross(ref dir);
            double x = sd.HitPoint.x, y = sd.HitPoint.y;
            Vector3d r = (right * x + up * y - dir * System.Math.Sqrt(System.Math.Max(0, 1 - x * x - y * y))) * ball.circle.Radius;
            Vector3d spin = dir * (impulse * sd.SpinForce);
            // The tilt's downward push goes into the table; it only adds spin.
            body.pd.vel += new Vector3d(dir.x, dir.y, 0) * (impulse * sd.Force * body.ps.invMass);
            body.pd.angularMomentum += r.Cross(ref spin);
        }

        /// <summary>
        /// Runs one step; true once every ball on the table is at rest (the simulation then
        /// stops).
        /// </summary>
        public bool SimulatePhysicsStep() {
            if (!running) return true;
            FastList<Ball> onTable = board.BallsOnTable;
            balls.Clear();
            for (int i = 0; i < onTable.Count; i++) balls.Add(onTable[i]);

            FastList<ITickable> tickables = board.Tickables;
            for (int i = 0; i < tickables.Count; i++) tickables[i].Tick();
            for (int i = 0; i < balls.Count; i++) Collide(balls[i]);
            touchingNow.Clear();
            for (int i = 0; i < balls.Count; i++)
                for (int j = i + 1; j < balls.Count; j++) CollideBalls(balls[i], balls[j]);
            var swap = touching;
            touching = touchingNow;
            touchingNow = swap;
            bool moving = false;
            for (int i = 0; i < balls.Count; i++)
                if (!balls[i].IsEliminated && Move(balls[i])) moving = true;

            // Removing replaces the board's lists, so this one stays whole while it is walked.
            FastList<IDestroyable> destroyables = board.Destroyables;
            for (int i = 0; i < destroyables.Count; i++)
                if (destroyables[i].ToRemove) board.Remove(destroyables[i].Id);
            step++;
            if (!moving) StopSimulation();
            return !moving;
        }

        private static bool IsActive(object part) {
            return !(part is IActive active) || active.Active;
        }

        private void Collide(Ball ball) {
            FastList<IBallCollidable> collidables = board.Collidables;
            for (int i = 0; i < collidables.Count && !ball.IsEliminated; i++) {
                IBallCollidable part = collidables[i];
                Vector2d point, normal;
                if (part.IsCollidable && IsActive(part) && part.CollidesWithBall(ball, out point, out normal))
                    part.ApplyCollisionEffect(ball, ref point, ref normal, step);
            }
            if (ball.IsEliminated) ball.body.StopBody();
        }

        /// <summary>
        /// Overlapping balls are pushed apart by their inverse masses; approaching ones exchange
        /// an impulse along the line of centres. Both record the hit when it starts a contact, so
        /// a ball pushing another along counts once.
        /// </summary>
        private void CollideBalls(Ball a, Ball b) {
            if (a.IsEliminated || b.IsEliminated) return;
            Vector2d n = b.Position - a.Position;
            double distance = n.magnitude, reach = a.circle.Radius + b.circle.Radius;
            ulong pair = (ulong)a.Id << 32 | b.Id;
            bool wasTouching = touching.Contains(pair);
            if (distance < reach || (wasTouching && distance < reach + 1e-4)) touchingNow.Add(pair);
            if (distance >= reach) return;
            n.Normalize();
            double invA = a.body.ps.invMass, invB = b.body.ps.invMass;
            double push = (reach - distance) / (invA + invB);
            a.Position = a.Position - n * (push * invA);
            b.Position = b.Position + n * (push * invB);

            var n3 = new Vector3d(n.x, n.y, 0);
            double approach = (a.body.pd.vel - b.body.pd.vel).Dot(ref n3);
            if (approach <= 0) return;
            double j = (1 + board.World.BallRestitution) * approach / (invA + invB);
            a.body.pd.vel -= n3 * (j * invA);
            b.body.pd.vel += n3 * (j * invB);
            if (wasTouching) return;
            a.ballLogic.hitHistory.Add(new BallHistoryHit(HitTargetTypes.BALL, b.Id, step));
            b.ballLogic.hitHistory.Add(new BallHistoryHit(HitTargetTypes.BALL, a.Id, step));
        }

        private double Friction(Ball ball) {
            double friction = board.World.MSD;
            FastList<ISurface> surfaces = board.Surfaces;
            for (int i = 0; i < surfaces.Count; i++)
                if (IsActive(surfaces[i]) && surfaces[i].IsApplicable(ball)) friction = surfaces[i].Friction;
            return friction;
        }

        /// <summary>
        /// Applies the step's forces and friction, then moves and turns the ball; true while it
        /// still moves or rolls.
        /// </summary>
        private bool Move(Ball ball) {
            World world = board.World;
            RigidBody body = ball.body;
            double dt = world.TimeStep, radius = ball.circle.Radius, mass = body.ps.mass;
            body.pd.vel += body.pdImpulse.force * (body.ps.invMass * dt);
            body.pd.angularMomentum += body.pdImpulse.torque * dt;
            body.pdImpulse.Zero();

            // The speed change that friction can make in this step.
            double mu = Friction(ball) * world.Gravity * dt;
            Vector3d v = new Vector3d(body.pd.vel.x, body.pd.vel.y, 0);
            Vector3d omega = body.pdTmp.inverseWorldInertiaTensor * body.pd.angularMomentum;
            var slip = new Vector3d(v.x - radius * omega.y, v.y + radius * omega.x, 0);
            double slipSpeed = slip.magnitude;
            // The slip falls k times as fast as the speed; it stops exactly at zero.
            double k = 1 + mass * radius * radius * body.pdTmp.inverseWorldInertiaTensor.M11;
            if (slipSpeed > 0) {
                Vector3d f = slip * (-mass * System.Math.Min(mu, slipSpeed / k) / slipSpeed);
                var contact = new Vector3d(0, 0, -radius);
                v += f * body.ps.invMass;
                body.pd.angularMomentum += contact.Cross(ref f);
            }
            if (slipSpeed <= k * mu) {
                double speed = v.magnitude;
                if (speed > 0) v *= System.Math.Max(0, speed - mu * world.RollingFriction) / speed;
                Vector3d rolling = body.ps.bodyInertiaTensor * new Vector3d(-v.y / radius, v.x / radius, 0);
                body.pd.angularMomentum = new Vector3d(rolling.x, rolling.y, body.pd.angularMomentum.z);
            }
            double lz = body.pd.angularMomentum.z;
            double spinLoss = body.ps.bodyInertiaTensor.M33 * mu * world.SpinFriction / radius;
            body.pd.angularMomentum.z = System.Math.Sign(lz) * System.Math.Max(0, System.Math.Abs(lz) - spinLoss);

            body.pd.vel = v;
            omega = body.pdTmp.inverseWorldInertiaTensor * body.pd.angularMomentum;
            body.pdTmp.angularVelocity = omega;
            ball.Position = ball.Position + new Vector2d(v.x, v.y) * dt;
            Matrix3x3 turn = Matrix3x3.Identity, turned;
            turn.CalculateRotations(omega * dt);
            Matrix3x3.Mul(ref body.pd.rotation, ref turn, out turned);
            turned.orthonormalize();
            body.pd.rotation = turned;
            // Side spin alone cannot move the ball, so it does not keep the step going.
            return v.magnitude > 0 || omega.x != 0 || omega.y != 0;
        }
    }
}
