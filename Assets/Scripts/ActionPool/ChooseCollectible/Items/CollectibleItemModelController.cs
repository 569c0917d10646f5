/*
 * Holds the collectible model shared by a tile's sibling components. Each of them reads
 * Model.Value in StartAfterPool, so it must be set before then.
 */
using Assets.Scripts.ActionPool.ChooseCollectible.Generators;
using Assets.Scripts.ActionPool.Collectible;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.ActionPool.ChooseCollectible.Items
{
	public class CollectibleItemModelController : MonoBehaviour
	{
		public NotifiableValue<CollectibleItemConfigModel> Model = new NotifiableValue<CollectibleItemConfigModel>(null);
	}
}
