/*
 * Value type holding one reward item's id, type and quantity, as parsed from a purchase reply.
 */
namespace Assets.Scripts.ActionPool.Gacha {
	public struct GachaItem {
		public string id;
		public string type;
		public int quantity;

		public GachaItem(string id, string type, int quantity) {
			this.id = id;
			this.type = type;
			this.quantity = quantity;
		}

	}
}
