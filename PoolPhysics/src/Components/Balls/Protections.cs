using System.Collections.Generic;

namespace PoolPhysics.Components.Balls {
    /// <summary>
    /// The effect groups a ball is shielded from. None is set at first, group 0 included.
    /// </summary>
    public class Protections : IJSONSerializable {
        private readonly List<uint> layers = new List<uint>();

        public void SetLayer(uint layer, bool isSet) {
            layers.Remove(layer);
            if (isSet) layers.Add(layer);
        }

        public bool IsSet(uint layer) {
            return layers.Contains(layer);
        }

        public JSON Serialize() {
            var result = new JSON(JSON.Type.ARRAY);
            foreach (uint layer in layers) result.Add(JSONSerializer.Serialize(layer));
            return result;
        }
    }
}
