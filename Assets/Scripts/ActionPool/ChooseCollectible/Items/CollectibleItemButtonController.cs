/*
 * Swaps the tile button's background to the "ads" sprite for ad-priced items and puts the original
 * sprite back when the tile returns to the pool.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.ChooseCollectible.Items
{
	public class CollectibleItemButtonController : StrangeBehaviour, IPoolableBehaviour
	{
		[Inject]
		public DynamicSprite DynamicSprite { get; set; }
		
		[SerializeField]
		private CollectibleItemModelController ModelController;

		private Sprite regularButtonBackground;

		private Image image;

		protected override void Awake()
		{
			base.Awake();
			image = GetComponent<Image>();
			regularButtonBackground = image.sprite;
		}

		public void StartAfterPool()
		{
			if (ModelController.Model.Value.currency.Equals("ads"))
			{
				GetComponent<Image>().sprite = DynamicSprite.GetSprityBy("ads");
			}
		}

		public void OnReturnToPool()
		{
			// The model is checked again here, so it must still hold the same item when the tile
			// is returned.
			if (ModelController.Model.Value.currency.Equals("ads"))
			{
				image.sprite = regularButtonBackground;
			}
		}
	}
}
