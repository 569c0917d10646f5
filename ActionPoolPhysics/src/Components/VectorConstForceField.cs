/*
 * Adds the same push to every unprotected ball whose position lies in an area, wherever in the
 * area it is. CollidesWithBall returns the ball's position as the collision point and a zero
 * normal. ApplyCollisionEffect ignores both, adds the scaled push to the ball body's force and
 * raises OnCollisionStay. Unlike the radial field, there is no zone where the push is skipped.
 * Setting Active raises OnActiveChanged before storing the value, so handlers still read the old
 * state.
 */
using ActionPoolPhysics.Components.Parts;
using PoolPhysics.Components;
using PoolPhysics.Components.Balls;
using PoolPhysics.Math;

namespace ActionPoolPhysics.Components {
    public class VectorConstForceField : IIdentifiable, IJSONSerializable, IBallCollidable, IOnCollisionStay, IActive {
        public uint Id { get; set; }
        public bool IsCollidable { get; set; }

        public IArea Area;
        public double Strength;
        /// <summary>
        /// Only the direction is used, since normalization in ApplyCollisionEffect drops the
        /// length.
        /// </summary>
        public Vector2d Vector;
        public EffectLayer EffectLayer;

        public event CollisionStay OnCollisionStay;
        public event ActiveChanged OnActiveChanged;

        public VectorConstForceField(IArea area, Vector2d vector, double strength, EffectLayer EffectLayer) {
            IsCollidable = true;
            Area = area;
            Vector = vector;
            Strength = strength;
            this.EffectLayer = EffectLayer;
        }

        private bool isActive = true;
        public bool Active {
            get { return isActive; }
            set {
                OnActiveChanged?.Invoke(value);
                isActive = value;
            }
        }

        public bool CollidesWithBall(Ball ball, out Vector2d collisionPoint, out Vector2d normal) {
            collisionPoint = ball.Position;
            normal = Vector2d.zero;
            return Area.ContainsPoint(ref collisionPoint);
        }

        public void ApplyCollisionEffect(Ball ball, ref Vector2d collisionPoint, ref Vector2d normal, uint simulationStep) {
            if (EffectLayer.IsBallProtected(ball)) return;

            // The push has the stored Vector's direction and length Strength; Vector itself is kept.
            // For example, (3, 4) with Strength 2 pushes with (1.2, 1.6).
            Vector2d push = Vector;
            push.Normalize();
            push = push * Strength;
            // The z component is 0, which keeps the push in the x-y plane.
            ball.body.pdImpulse.force += new Vector3d(push.x, push.y, 0);
            OnCollisionStay?.Invoke(ball);
        }

        public JSON Serialize() {
            return new JSON {
                ["Type"] = JSONSerializer.Serialize("VectorConstForceField"),
                ["Id"] = JSONSerializer.Serialize(Id),
                ["Area"] = Area.Serialize(),
                ["Vector"] = JSONSerializer.Serialize(Vector),
                ["Strength"] = JSONSerializer.Serialize(Strength),
                ["EffectLayer"] = EffectLayer.Serialize(),
                ["IsCollidable"] = JSONSerializer.Serialize(IsCollidable)
            };
        }
    }
}
