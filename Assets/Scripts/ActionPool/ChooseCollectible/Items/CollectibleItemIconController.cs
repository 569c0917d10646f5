/*
 * Loads a collectible's icon from the asset manager into the tile and shakes the tile sideways as
 * a not-enough-currency warning. StartNotEnoughAnimation creates the tween that the stop,
 * pool-return and destroy hooks later pause or kill.
 */
using Assets.Scripts.ActionPool.Collectible;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.ChooseCollectible.Items
{
	public class CollectibleItemIconController : StrangeBehaviour, INotEnoughCurrencyAnimationHandler, IPoolableBehaviour
	{
		[Inject]
		public BilliardsAssetManager BilliardsAssetManager { get; set; }
		
		[SerializeField]
		private Graphic Icon;
		
		[SerializeField]
		private CollectibleItemModelController ModelController;
		
		private Tweener notEnoughTweener;

		public void StartNotEnoughAnimation()
		{
			// Shakes for 0.5 seconds, up to 35 units along x only, with vibrato 50.
			notEnoughTweener = transform.DOShakePosition(0.5f, new Vector3(35, 0, 0), 50);
		}

		public void StopNotEnoughAnimation()
		{
			notEnoughTweener.Pause();
			transform.localRotation = Quaternion.identity;
		}

		public void StartAfterPool()
		{
			// An AvatarRawImage gets the sprite's texture and a plain Image gets the sprite
			// itself; any other Graphic is left unchanged.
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
			StopNotEnoughAnimation();
			notEnoughTweener.Kill();
		}

		public Sprite GetIcon(CollectibleItemConfigModel model)
		{
			return BilliardsAssetManager.GetCollectibleIcon(model.Type, model.id);
			
		}
		
		protected override void OnDestroy()
		{
			notEnoughTweener.Kill();
			
			base.OnDestroy();
		}
		
	}
}
