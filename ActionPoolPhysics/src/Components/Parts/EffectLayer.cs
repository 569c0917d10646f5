/*
 * Ties an effect to a group number and reports a ball as protected when its Protections have that
 * group set, letting the owning component skip its effect.
 */
using PoolPhysics.Components.Balls;
namespace ActionPoolPhysics.Components.Parts {
    public class EffectLayer : IJSONSerializable {
        public uint EffectGroup;

        public EffectLayer(uint EffectGroup) {
            this.EffectGroup = EffectGroup;
        }

        public bool IsBallProtected(Ball ball) {
            return ball.Protections.IsSet(EffectGroup);
        }

        public JSON Serialize() {
            return new JSON {
                ["EffectGroup"] = JSONSerializer.Serialize(EffectGroup)
            };
        }
    }
}
