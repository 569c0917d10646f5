/*
 * A band that, besides its normal bounce, loses hit points each time a ball strikes it.
 * ApplyCollisionEffect runs the base band's effect and subtracts the ball's Power from the Health
 * part. It then reports the remaining hit points, and once they reach zero it raises
 * OnComponentDestroyed and sets ToRemove.
 */
using ActionPoolPhysics.Components.Interfaces;
using ActionPoolPhysics.Components.Parts;
using PoolPhysics.Components;
using PoolPhysics.Components.Balls;
using PoolPhysics.Math;

namespace ActionPoolPhysics.Components {
    public class HealthBand : Band, IDestroyable, IIdentifiable, IJSONSerializable, IOnDestroyed, IHealthChangeable {
        private Health hitter;

        public event ComponentDestroyed OnComponentDestroyed;
        public event HealthChanged OnHealthChanged;
        public bool ToRemove { get; set; }

        public HealthBand(double RestitutionCoefficient, IArea polygon, Health hitter) : base(RestitutionCoefficient, polygon) {
            this.hitter = hitter;
        }

        /// <summary>
        /// Carries over the existing band's Id and IsCollidable along with its restitution and
        /// area.
        /// </summary>
        public HealthBand(Band band, Health hitter) : base(band.RestitutionCoefficient, band.area) {
            Id = band.Id;
            IsCollidable = band.IsCollidable;
            this.hitter = hitter;
        }

        public override void ApplyCollisionEffect(Ball ball, ref Vector2d collisionPoint, ref Vector2d normal, uint simulationStep) {
            base.ApplyCollisionEffect(ball, ref collisionPoint, ref normal, simulationStep);
            hitter.Damage(ball.Power);

            OnHealthChanged?.Invoke(hitter.HitPoints);

            // Hit points stay at zero, so this fires again on every later hit the band receives.
            if (hitter.IsDestroyed()) {
                OnComponentDestroyed?.Invoke();
                ToRemove = true;
            }
        }

        public uint Health {
            get {
                return hitter.HitPoints;
            }
        }

        public override JSON Serialize() {
            JSON x = base.Serialize();
            x["Type"] = JSONSerializer.Serialize("HealthBand");
            x["Hitter"] = hitter.Serialize();
            return x;
        }
    }
}
