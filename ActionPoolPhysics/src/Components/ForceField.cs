/*
 * Pushes each unprotected ball inside a circle along the line from the circle's centre, outward
 * for positive Strength, with a force that fades to zero at the rim. CollidesWithBall tests the
 * ball's position and returns it as the collision point. ApplyCollisionEffect then measures that
 * point from the centre, so the two are meant to be called in that order with the same point.
 * Setting Active raises OnActiveChanged before the new value is stored, so handlers still read the
 * old state.
 */
using ActionPoolPhysics.Components.Parts;
using PoolPhysics.Components;
using PoolPhysics.Components.Balls;
using PoolPhysics.Math;

namespace ActionPoolPhysics.Components {
    public class ForceField : IIdentifiable, IJSONSerializable, IBallCollidable, IOnCollisionStay, IActive {
        public uint Id { get; set; }
        public bool IsCollidable { get; set; }

        public Circle Circle;
        public double Strength;
        /// <summary>
        /// No force is added while the ball is this close to the centre, though OnCollisionStay
        /// still fires.
        /// </summary>
        public double InactivityRadius = 0.08f;
        public EffectLayer EffectLayer;

        public event CollisionStay OnCollisionStay;
        public event ActiveChanged OnActiveChanged;

        public ForceField(Circle circle, double strength, EffectLayer EffectLayer) {
            IsCollidable = true;
            Circle = circle;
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
            return Circle.ContainsPoint(ref collisionPoint);
        }

        public void ApplyCollisionEffect(Ball ball, ref Vector2d collisionPoint, ref Vector2d normal, uint simulationStep) {
            if (EffectLayer.IsBallProtected(ball)) return;

            Vector2d p = collisionPoint - Circle.Center;
            double pm = p.sqrMagnitude;
            double RR = Circle.Radius * Circle.Radius;
            p.Normalize();
            // The length is Strength × (R² − d²), where d is the distance from the centre: radius
            // 1, distance 0.5 and Strength 2 give 2 × (1 − 0.25) = 1.5.
            p = p * (Strength * (RR - pm));

            // Squared lengths are compared, so with the default 0.08 a ball needs pm above 0.0064
            // to be pushed.
            if (pm > InactivityRadius * InactivityRadius) {
                ball.body.pdImpulse.force += new Vector3d(p.x, p.y, 0);
            }
            OnCollisionStay?.Invoke(ball);
        }

        public JSON Serialize() {
            return new JSON {
                ["Type"] = JSONSerializer.Serialize("ForceField"),
                ["Id"] = JSONSerializer.Serialize(Id),
                ["Area"] = Circle.Serialize(),
                ["Strength"] = JSONSerializer.Serialize(Strength),
                ["EffectLayer"] = EffectLayer.Serialize(),
                ["InactivityRadius"] = JSONSerializer.Serialize(InactivityRadius),
                ["IsCollidable"] = JSONSerializer.Serialize(IsCollidable)
            };
        }
    }
}
