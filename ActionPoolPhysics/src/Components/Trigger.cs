/*
 * Detects balls whose center lies in an area and raises events for them without changing the ball.
 * CollidesWithBall decides contact from the center alone; ApplyCollisionEffect then drops balls
 * the EffectLayer protects and notifies the Triggered and OnCollisionStay listeners.
 */
using ActionPoolPhysics.Components.Parts;
using PoolPhysics.Components;
using PoolPhysics.Components.Balls;
using PoolPhysics.Math;
using System;

namespace ActionPoolPhysics.Components {
    /// <summary>
    /// Area that reports unprotected balls whose center lies inside it, once per step for as long
    /// as they stay.
    /// </summary>
    public class Trigger : IIdentifiable, IJSONSerializable, IBallCollidable, IOnCollisionStay, IActive {
        public uint Id { get; set; }
        public bool IsCollidable { get; set; }

        public EffectLayer EffectLayer;
        /// <summary>
        /// Unlike Hole, a hit here sets no flag on the ball and records no hit history, so handlers
        /// carry all of the effect.
        /// </summary>
        public event Action<Ball> Triggered;
        public IArea area;

        public event CollisionStay OnCollisionStay;
        public event ActiveChanged OnActiveChanged;

        public Trigger(IArea area, EffectLayer EffectLayer) {
            IsCollidable = true;
            this.area = area;
            this.EffectLayer = EffectLayer;
        }

        private bool isActive = true;
        /// <summary>
        /// Active is never read by this class's collision methods, so an inactive trigger still
        /// fires unless the caller checks it.
        /// </summary>
        public bool Active {
            get { return isActive; }
            set {
                OnActiveChanged?.Invoke(value);
                isActive = value;
            }
        }

        public bool CollidesWithBall(Ball ball, out Vector2d cp, out Vector2d normal) {
            // The contact point and normal stay zero because nothing here bounces or uses a
            // contact point.
            cp = Vector2d.zero;
            normal = Vector2d.zero;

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

            // Triggered fires before the general stay event, so its handlers run first.
            Triggered?.Invoke(ball);
            OnCollisionStay?.Invoke(ball);
        }

        /// <summary>
        /// Active and the event handlers are not written out, so they are not part of the
        /// serialized state.
        /// </summary>
        public JSON Serialize() {
            return new JSON {
                ["Type"] = JSONSerializer.Serialize("Trigger"),
                ["Id"] = JSONSerializer.Serialize(Id),
                ["Area"] = area.Serialize(),
                ["EffectLayer"] = EffectLayer.Serialize(),
                ["IsCollidable"] = JSONSerializer.Serialize(IsCollidable)
            };
        }
    }
}
