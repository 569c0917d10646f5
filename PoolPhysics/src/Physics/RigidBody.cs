/*
 * Per-body rigid-body state is split into four parameter objects: constant mass and inertia, pose
 * and motion, derived values, and accumulated force and torque. The constructor fills them in
 * order, and pdTmp comes last because its constructor reads ps and pd. StopBody folds the current
 * rotation into offsetRotation and clears all motion while keeping position. Zero resets pd and
 * pdImpulse but leaves pdTmp alone.
 */
using PoolPhysics.Math;
using PoolPhysics.Components;

namespace PoolPhysics.Physics
{
        public class RigidBody
        {
                public RigidBody.RBodyParamsStatic ps;
                public RigidBody.RBodyParamsDynamic pd;
                public RigidBody.RBodyParamsDynamicTemp pdTmp;
                public RigidBody.RBodyParamsImpulse pdImpulse;

                public RigidBody(World boardConfig, double mass)
                {
                        // BallInertiaScale from the World argument is the only board setting read
                        // here; it scales the inertia tensors below.
                        ps = new RigidBody.RBodyParamsStatic(mass, boardConfig.BallInertiaScale);
                        pd = new RigidBody.RBodyParamsDynamic();
                        pdImpulse = new RigidBody.RBodyParamsImpulse();
                        pdTmp = new RigidBody.RBodyParamsDynamicTemp(ps, pd);
                }

                public void Position(ref Vector2d position)
                {
                        pd.pos.x = position.x;
                        pd.pos.y = position.y;
                        // z is forced to 0 whatever the previous height, so the body is placed on
                        // the plane.
                        pd.pos.z = 0;
                }

                public void Rotation(Vector3d rotation)
                {
                        pd.rotation.CalculateRotations(rotation);
                }

                public void StopBody()
                {

                        var tempM = new Matrix3x3();

                        // offsetRotation and rotation are combined into tempM, then assigned back,
                        // so the orientation reached so far is kept when rotation is reset to
                        // identity next.
                        Matrix3x3.Mul(ref pd.offsetRotation, ref pd.rotation, out tempM);
                        pd.offsetRotation = tempM;

                        pd.rotation = Matrix3x3.Identity;


                        pd.angularMomentum = Vector3d.Zero;
                        pd.vel = Vector3d.Zero;
                        // Unlike Zero, this also clears the derived angular velocity; pos and the
                        // inertia tensors are untouched.
                        pdTmp.angularVelocity = Vector3d.Zero;
                        pdImpulse.force = Vector3d.Zero;
                        pdImpulse.force_time = Vector3d.Zero;
                        pdImpulse.torque = Vector3d.Zero;
                        pdImpulse.torque_time = Vector3d.Zero;
                }

                public void Zero()
                {
                        // pdTmp is not reset, so angularVelocity and the world inertia tensor keep
                        // their last values.
                        pd.Zero();
                        pdImpulse.Zero();
                }

                public class RBodyParamsStatic
                {
                        public Matrix3x3 bodyInertiaTensor;

                        public Matrix3x3 inverseBodyInertiaTensor;

                        public double mass;

                        public double invMass;

                        public RBodyParamsStatic(double mass, double inertiaScale)
                        {
                                this.mass = mass;
                                // Plain double division: a mass of 0 gives infinity here rather
                                // than an exception.
                                this.invMass = 1 / mass;

                                // All three sizes are 1, so each diagonal entry equals the mass,
                                // narrowed to float.
                                var size = new Vector3d(1.0, 1.0, 1.0);

                                this.bodyInertiaTensor = Matrix3x3.Identity;
                                this.bodyInertiaTensor[0, 0] = (float)(size.x * mass);
                                this.bodyInertiaTensor[1, 1] = (float)(size.y * mass);
                                this.bodyInertiaTensor[2, 2] = (float)(size.z * mass);
                                // The inverse is taken before scaling, and both tensors are then
                                // scaled by reciprocal factors so they stay inverses; for mass 2
                                // and scale 0.4 the diagonal becomes 2 / 0.4 = 5 and, if the
                                // inverse is 0.5, it becomes 0.5 × 0.4 = 0.2 = 1/5.
                                this.inverseBodyInertiaTensor.inverse(this.bodyInertiaTensor);

                                var scale = (float)inertiaScale;
                                this.bodyInertiaTensor *= 1 / scale;
                                this.inverseBodyInertiaTensor *= scale;
                        }

                }

                public class RBodyParamsDynamic
                {
                        public Matrix3x3 rotation;

                        /// <summary>
                        /// Holds orientation carried over from earlier motions; StopBody multiplies
                        /// rotation into it before rotation restarts at identity.
                        /// </summary>
                        public Matrix3x3 offsetRotation;

                        public Vector3d pos;

                        public Vector3d vel;

                        public Vector3d angularMomentum;

                        public RBodyParamsDynamic()
                        {
                                this.Zero();
                        }

                        public void Zero()
                        {
                                this.pos = Vector3d.zero;
                                this.vel = Vector3d.zero;
                                this.angularMomentum = Vector3d.zero;
                                this.rotation = Matrix3x3.Identity;
                                this.offsetRotation = Matrix3x3.Identity;
                        }

                }

                public class RBodyParamsDynamicTemp
                {
                        public Matrix3x3 orTransposed;

                        public Matrix3x3 inverseWorldInertiaTensor;

                        public Vector3d angularVelocity;

                        public RBodyParamsDynamicTemp(RigidBody.RBodyParamsStatic ps, RigidBody.RBodyParamsDynamic pd)
                        {
                                // Transposing the identity leaves it the identity, which matches
                                // pd.rotation here only because a fresh RBodyParamsDynamic starts
                                // with identity rotation.
                                this.orTransposed = Matrix3x3.Identity;
                                this.orTransposed.transpose();

                                this.angularVelocity = Vector3d.zero;

                                this.inverseWorldInertiaTensor = Matrix3x3.Identity;
                                // Computes rotation × inverse body tensor × orTransposed; with
                                // both outer factors identity at construction, the world tensor
                                // equals the inverse body tensor.
                                Matrix3x3.Mul(ref pd.rotation, ref ps.inverseBodyInertiaTensor, ref orTransposed, out inverseWorldInertiaTensor);
                                // angularMomentum is zero on a freshly built pd, so this yields
                                // zero angular velocity.
                                this.angularVelocity = inverseWorldInertiaTensor * pd.angularMomentum;
                        }

                }

                public class RBodyParamsImpulse
                {

                        public Vector3d force;

                        public Vector3d torque;

                        /// <summary>
                        /// force_time and torque_time are separate accumulators cleared together
                        /// with force and torque by Zero and StopBody.
                        /// </summary>
                        public Vector3d force_time;

                        public Vector3d torque_time;

                        public RBodyParamsImpulse()
                        {
                                this.Zero();
                        }

                        public void Zero()
                        {
                                this.force = Vector3d.zero;
                                this.torque = Vector3d.zero;
                                this.force_time = Vector3d.zero;
                                this.torque_time = Vector3d.zero;
                        }
                }
        }
}
