/*
 * Counts ticks since the last Reset and reports a cooldown while fewer than TickCooldown have
 * passed.
 */
namespace ActionPoolPhysics.Components.Parts {
    public class Cooldown : IJSONSerializable {
        private uint TickCooldown;
        private uint PassedTicks;

        /// <summary>
        /// StartAt sets the ticks already passed; with the default 0, Cooldown(3) needs three Ticks
        /// before IsOnCooldown turns false.
        /// </summary>
        public Cooldown(uint TickCooldown, uint StartAt = 0) {
            this.TickCooldown = TickCooldown;
            PassedTicks = StartAt;
        }

        public void Reset() {
            PassedTicks = 0;
        }

        public bool IsOnCooldown() {
            return PassedTicks < TickCooldown;
        }

        public void Tick() {
            PassedTicks++;
        }

        public JSON Serialize() {
            return new JSON {
                ["TickCooldown"] = JSONSerializer.Serialize(TickCooldown),
                ["PassedTicks"] = JSONSerializer.Serialize(PassedTicks),
            };
        }
    }
}
