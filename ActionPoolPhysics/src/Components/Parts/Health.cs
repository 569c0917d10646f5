/*
 * Tracks hit points that count down to zero; damage larger than what is left clamps to zero
 * instead of wrapping the unsigned value, so 3 hit points taking 5 damage end at 0.
 */
namespace ActionPoolPhysics.Components.Parts {
    public class Health : IJSONSerializable {
        public uint HitPoints { get; set; }

        public Health(uint startingValue) {
            HitPoints = startingValue;
        }

        public bool IsDestroyed() {
            return HitPoints == 0;
        }

        public void Damage(uint damage = 1) {
            if (damage > HitPoints) {
                HitPoints = 0;
                return;
            }
            HitPoints -= damage;
        }

        public JSON Serialize() {
            return new JSON {
                ["HitPoints"] = JSONSerializer.Serialize(HitPoints),
            };
        }
    }
}
