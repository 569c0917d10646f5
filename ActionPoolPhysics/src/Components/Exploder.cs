/*
 * Acts as a breakable trigger that pushes nearby balls outward and takes damage when a ball's
 * centre enters its area. CollidesWithBall only tests containment and returns zero contact data.
 * ApplyCollisionEffect applies the blast, raises OnCollisionStay and damages the Health part by
 * the ball's Power. Once that part reports destruction, it raises OnComponentDestroyed and sets
 * ToRemove. A ball that the EffectLayer protects triggers none of this.
 */
using System;
using PoolPhysics.Components;
using PoolPhysics.Components.Balls;
using PoolPhysics.Physics;
using PoolPhysics.Math;

namespace ActionPoolPhysics.Components
{

    public class Exploder : PoolPhysics.Components.IIdentifiable,
        IJSONSerializable,
        IBallCollidable,
        IOnCollisionStay,
        IDestroyable,
        IOnDestroyed,
        IActive
    {

        public uint Id { get; set; }
        public bool IsCollidable { get; set; }
        public event PoolPhysics.Components.CollisionStay OnCollisionStay;
        public event PoolPhysics.Components.ActiveChanged OnActiveChanged;
        public event PoolPhysics.Components.ComponentDestroyed OnComponentDestroyed;
        private bool isActive = true;
        public Exploder(IArea area, Board board, float explosionRadius, float explosionStrength, Parts.Health hitter, Parts.EffectLayer effectLayer)
        {
            this.IsCollidable = true;
            this.hitter = hitter;
            this.effectLayer = effectLayer;
            this.area = area;
            this.board = board;
            this.explosionRadius = explosionRadius;
            this.explosionStrength = explosionStrength;
        }

        /// <summary>
        /// Handlers run before the new value is stored, so during the event Active still returns
        /// the old value.
        /// </summary>
        public bool Active
        {
            get
            {
                return isActive;
            }
            set
            {
                if (OnActiveChanged != null) OnActiveChanged(value);
                isActive = value;
            }
        }

        public bool CollidesWithBall(Ball ball, out Vector2d cp, out Vector2d normal)
        {
            cp = Vector2d.zero;
            normal = Vector2d.zero;
            Vector2d v = ball.circle.Center;
            if (area.ContainsPoint(ref v))
            {
                return true;
            }
            return false;
        }

        public void ApplyCollisionEffect(Ball ball, ref Vector2d collisionPoint, ref Vector2d normal, uint simulationStep)
        {
            if (effectLayer.IsBallProtected(ball)) return;
            Circle explosionArea = new Circle(area.Center, explosionRadius);
            // Every ball in board.Balls is checked, including eliminated ones and the triggering
            // ball, and the blast centre is area.Center rather than the ball's position.
            for (int i = 0; i < board.Balls.Count; i++)
            {
                Ball ballToAffect = board.Balls.RawArray[i];
                Vector2d v = ballToAffect.circle.Center;
                if (explosionArea.ContainsPoint(ref v))
                {
                    Vector2d from = v - explosionArea.Center;
                    double distanceSqr = from.sqrMagnitude;
                    double explosionRadiusSqr = explosionArea.Radius * explosionArea.Radius;
                    from.Normalize();
                    // The push falls off with squared distance: strength × (R² − d²) along the
                    // outward direction. With radius 2, strength 3 and a ball 1 away, the push is
                    // 3 × (4 − 1) = 9; at the rim it is 0.
                    from *= explosionStrength * (explosionRadiusSqr - distanceSqr);
                    // Adds to the accumulated force rather than replacing it, so pushes from
                    // repeated blasts sum.
                    ballToAffect.body.pdImpulse.force += new Vector3d(from.x, from.y, 0);
                }
            }
            if (OnCollisionStay != null) OnCollisionStay(ball);
            hitter.Damage(ball.Power);
            if (hitter.IsDestroyed())
            {
                if (OnComponentDestroyed != null) OnComponentDestroyed();
                ToRemove = true;
            }
        }

        /// <summary>
        /// Writes the configuration and parts, but not ToRemove or Active.
        /// </summary>
        public JSON Serialize()
        {
            JSON result = new JSON();
            result["Type"] = JSONSerializer.Serialize("Exploder");
            result["Id"] = JSONSerializer.Serialize(Id);
            result["Area"] = area.Serialize();
            result["Hitter"] = hitter.Serialize();
            result["EffectLayer"] = effectLayer.Serialize();

            result["ExplosionRadius"] = JSONSerializer.Serialize(explosionRadius);
            result["ExplosionStrength"] = JSONSerializer.Serialize(explosionStrength);
            result["IsCollidable"] = JSONSerializer.Serialize(IsCollidable);
            return result;
        }
        public bool ToRemove { get; set; }
        private float explosionRadius;
        private float explosionStrength;
        private Parts.Health hitter;
        private Parts.EffectLayer effectLayer;
        private Board board;
        public IArea area;
    }
}
