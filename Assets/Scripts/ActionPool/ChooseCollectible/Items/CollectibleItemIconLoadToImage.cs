/*
 * Fills the tile's icon graphic from the asset manager using the model's type and id. It picks
 * texture or sprite by the kind of graphic, has no animation, and has nothing to undo on return to
 * the pool.
 */
using Assets.Scripts.ActionPool.Collectible;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.ChooseCollectible.Items
{
	public class CollectibleItemIconLoadToImage : StrangeBehaviour, IPoolableBehaviour
	{
		[Inject]
		public BilliardsAssetManager BilliardsAssetManager { get; set; }
		
		[SerializeField]
		private Graphic Icon;
		
		[SerializeField]
		private CollectibleItemModelController ModelController;

		public void StartAfterPool()
		{
			if (Icon is AvatarRawImage)
			{
				(Icon as AvatarRawImage).SetCenterTexture(GetIcon(ModelController.Model.Value).texture);
			}
			else if (Icon is Image)
			{
				(Icon as Image).sprite = GetIcon(ModelController.Model.Value);
			}
		}
		
		public void OnReturnToPool()
		{
		
		}

		/// <summary>
		/// The icon is looked up by the model's type and id, so the model must be set first.
		/// </summary>
		public Sprite GetIcon(CollectibleItemConfigModel model)
		{
			return BilliardsAssetManager.GetCollectibleIcon(model.Type, model.id);
			
		}

		
	}
}
