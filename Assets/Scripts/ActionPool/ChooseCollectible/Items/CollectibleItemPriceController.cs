/*
 * Shows a tile's price as "x" plus the amount with a currency icon, or hides the whole price
 * object for ad-priced items. It turns the text red while a not-enough-currency warning is active.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.ChooseCollectible.Items
{
	public class CollectibleItemPriceController : StrangeBehaviour, INotEnoughCurrencyAnimationHandler, IPoolableBehaviour
	{
		[Inject]
		public DynamicSprite DynamicSprite { get; set; }
		
		[SerializeField]
		private Text Price;

		[SerializeField]
		private Image Icon;

		[SerializeField]
		private CollectibleItemModelController ModelController;
		
		public void StartAfterPool()
		{
			if (ModelController.Model.Value.currency.Equals("ads"))
			{
				this.gameObject.SetActive(false);
			}
			else
			{
				Price.text = "x" + ModelController.Model.Value.price.ToString();
				
				var iconPrefix = string.Empty;
			
				// Maps the currency to a sprite key, for example "gift_points" to "crystals". An
				// unknown currency logs an error and leaves the key empty.
				switch (ModelController.Model.Value.currency)
				{
					case "ads":
						iconPrefix += "ads";
						break;

					case "coins":
						iconPrefix += "coins";
						break;

					case "gift_points":
						iconPrefix += "crystals";
						break;

					case "hearts":
						iconPrefix += "hearts";
						break;
					default:
						iconPrefix = string.Empty;
						Debug.LogError("Currency Icon Not Found for Model: "+ModelController.Model.Value.Type+" ID: " + ModelController.Model.Value.id);
						break;
				}

				Icon.sprite = DynamicSprite.GetSprityBy(iconPrefix);
			}
		}

		public void OnReturnToPool()
		{
			// Reactivates the object that an ad-priced item may have hidden, so the next item's
			// price shows.
			this.gameObject.SetActive(true);
		}
		public void StartNotEnoughAnimation()
		{
			Price.color = Color.red;
		}

		public void StopNotEnoughAnimation()
		{
			Price.color = Color.black;
		}
		
	}
}
