/*
 * Eliminates any ball whose centre lies inside an area, unless the ball is protected from the
 * hole's effect group. CollidesWithBall tests only the centre and returns zero vectors for point
 * and normal, which ApplyCollisionEffect ignores. The effect marks the ball eliminated, logs a
 * hole hit with this Id and the simulation step in the ball's hit history, and raises
 * OnCollisionStay.
 */
using ActionPoolPhysics.Components.Parts;
using PoolPhysics.Components;
using PoolPhysics.Components.Balls;
using PoolPhysics.Math;

namespace ActionPoolPhysics.Components {
    public class Hole : IIdentifiable, IJSONSerializable, IBallCollidable, IOnCollisionStay, IActive {
        public uint Id { get; set; }
        public bool IsCollidable { get; set; }

        public EffectLayer EffectLayer;
        public IArea area;

        public event CollisionStay OnCollisionStay;
        public event ActiveChanged OnActiveChanged;

        public Hole(IArea area, EffectLayer EffectLayer) {
            IsCollidable = true;
            this.area = area;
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

        public bool CollidesWithBall(Ball ball, out Vector2d cp, out Vector2d normal) {
            cp = Vector2d.zero;
            normal = Vector2d.zero;

            // Only the centre counts, so a ball overlapping the edge is not taken until its centre
            // crosses in.
            Vector2d p = ball.circle.Center;
            if (area.ContainsPoint(ref p)) {
                return true;
            }
            return false;
        }

        public void ApplyCollisionEffect(Ball ball, ref Vector2d collisionPoint, ref Vector2d normal, uint simulationStep) {
            if (EffectLayer.IsBallProtected(ball)) {
                return;
            }

            ball.IsEliminated = true;
            // Nothing here checks IsEliminated first, so each call adds another history entry.
            ball.ballLogic.hitHistory.Add(new BallHistoryHit(HitTargetTypes.HOLE, Id, simulationStep));

            OnCollisionStay?.Invoke(ball);
        }

        public JSON Serialize() {
            return new JSON {
                ["Type"] = JSONSerializer.Serialize("Hole"),
                ["Id"] = JSONSerializer.Serialize(Id),
                ["Area"] = area.Serialize(),
                ["EffectLayer"] = EffectLayer.Serialize(),
                ["IsCollidable"] = JSONSerializer.Serialize(IsCollidable)
            };
        }
    }
}
