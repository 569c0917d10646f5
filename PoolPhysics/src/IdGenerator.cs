/*
 * GetNextId returns the stored id and then adds one, so firstId 5 yields 5, 6, 7; SetNextId moves
 * that point.
 */
namespace PoolPhysics {
    /// <summary>
    /// Hands out consecutive ids.
    /// </summary>
    public class IdGenerator {
        private uint nextId;

        public IdGenerator(uint firstId) {
            nextId = firstId;
        }

        public uint GetNextId() {
            return nextId++;
        }

        public void SetNextId(uint id) {
            nextId = id;
        }
    }
}
