/*
 * Looks up gacha box settings by id; GetGacha returns a new default GachaModel instead of failing
 * when the id is unknown.
 */
using System.Collections.Generic;

namespace Assets.Scripts.ActionPool.Gacha {
	public class GachaConfigModel {
		public const int MAX_REWARD_POINTS = 100;

		public Dictionary<int, GachaModel> GachaConfig;

		public GachaConfigModel () {
			GachaConfig = new Dictionary<int, GachaModel>();
		}

		public GachaModel GetGacha(int id) {
			if (GachaConfig.ContainsKey(id)) {
				return GachaConfig[id];
			}
			return new GachaModel();
		}
	}
}
