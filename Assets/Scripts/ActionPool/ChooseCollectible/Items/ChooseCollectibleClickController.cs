/*
 * Turns a click on a collectible tile into either equipping an item the player owns or buying one,
 * paid by an ad or by the item's own currency. After a currency purchase, every child
 * not-enough-currency handler waits for one player-info reply. An error reply starts that
 * handler's warning, which lasts until the next stop signal.
 */
using System;
using Assets.Scripts.ActionPool.Analytics;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Billiards.App.Services.VirtualPayment;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.ChooseCollectible.Items
{
	public class ChooseCollectibleClickController : StrangeBehaviour, IPoolableBehaviour
	{
		[Inject]
		public PlayerGamestateModel PlayerGamestateModel { get; set; }
		
		[Inject]
		public AnalyticsEvents AnalyticsEvents { get; set; }
		
		[Inject]
		public IPlayerService PlayerService { get; set; }
		
		[Inject]
		public IVirtualPaymentService VirtualPaymentService { get; set; }
		
		[Inject]
		public AdsService AdsService { get; set; }
		
		[Inject]
		public OnLoadPlayerInfoSignal OnLoadPlayerInfoSignal { get; set; }
		
		[Inject]
		public StopNotEnoughCurrencyAnimationSignal StopNotEnoughCurrencyAnimationSignal { get; set; }
		
		[Inject]
		public PlayButtonClickSoundSignal PlayButtonClickSoundSignal { get; set; }
		
		
		[SerializeField]
		private CollectibleItemModelController ModelController;

		private Button Button;

		public void StartAfterPool()
		{
			Button = GetComponent<Button>();
			// Added on every pool start and removed in OnReturnToPool; without the removal, a
			// reused tile would call OnClick once for each earlier reuse.
			Button.onClick.AddListener(OnClick);
		}
		
		public void OnReturnToPool()
		{
			// Button is still null if the tile returns to the pool before StartAfterPool has run.
			// Otherwise the tile is made clickable again and the listener is dropped.
			if (Button != null)
			{
				Button.interactable = true;
				Button.onClick.RemoveListener(OnClick);
			}
		}

		private void OnClick()
		{
			var itemId = ModelController.Model.Value.id.ToString();
			var type = ModelController.Model.Value.Type.ToString();
			// Dispatching first ends any warning left from an earlier failed purchase, because
			// each started handler registered a one-time stop listener.
			StopNotEnoughCurrencyAnimationSignal.Dispatch();

			if (PlayerGamestateModel.PlayerInventoryModel.TableItems.Value.Contains(ModelController.Model.Value))
			{
				PlayerService.SetActiveTableElement(ModelController.Model.Value.id);
				AnalyticsEvents.SendShopUseItemEvent(itemId, type);
				PlayButtonClickSoundSignal.Dispatch();
			}
			else
			{
				var cost = ModelController.Model.Value.price;
				var costCurrency = ModelController.Model.Value.currency.ToString();

				if (ModelController.Model.Value.currency.Equals("ads"))
				{
					PlayButtonClickSoundSignal.Dispatch();
					// The first callback buys the item and the second only logs its argument, so
					// an ad that fails leaves the item unbought.
					AdsService.ShowAd(
						() =>
						{
							VirtualPaymentService.BuyTableItem(ModelController.Model.Value.id);
						},
						obj => { Debug.Log(obj); }
					);
				}
				else
				{
					VirtualPaymentService.BuyTableItem(ModelController.Model.Value.id);

					var animationHandlers = this.GetComponentsInChildren<INotEnoughCurrencyAnimationHandler>();
					for (int i = 0; i < animationHandlers.Length; i++)
					{
						// A local declared inside the loop gives each closure its own handler
						// instead of reading the array through the shared index i.
						var handler = animationHandlers[i];
						OnLoadPlayerInfoSignal.AddOnce(msg => SetAnimationHandling(msg, handler));
					}
				}
			}
		}
		
		private void SetAnimationHandling(string msg, INotEnoughCurrencyAnimationHandler handler)
		{
			// Any reply containing "error" counts as a failed purchase; any other reply just uses
			// up the one-time listener.
			if (msg.Contains("error"))
			{
				handler.StartNotEnoughAnimation();
				StopNotEnoughCurrencyAnimationSignal.AddOnce(() => handler.StopNotEnoughAnimation());
			}
		}
	}
}
