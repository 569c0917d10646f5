/*
 * Wires a shop button to open the collectible shop. Each press also sends a shop-open analytics
 * event tagged with this button's serialized ShopButtonID and the player's four currency balances.
 */
using Assets.Scripts.ActionPool.Analytics;
using Assets.Scripts.ActionPool.Analytics.Helper;
using Assets.Scripts.ActionPool.Collectible.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.ChooseCollectible
{
	public class OpenChooseCollectibleController : StrangeBehaviour
	{
		[Inject]
		public ShowChooseCollectibleSignal ShowChooseCollectibleSignal { get; set; }
		
		[Inject]
		public AnalyticsEvents AnalyticsEvents { get; set; }
	
		[Inject]
		public PlayerGamestateModel PlayerGamestateModel { get; set; }

		[SerializeField]
		private Button button;
		
		[SerializeField]
		private ShopButtonID buttonID;
		
		
		protected override void Start()
		{
			base.Start();
			// Subscribed in Start and removed in OnDestroy.
			button.onClick.AddListener(OnButtonPressed);
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			button.onClick.RemoveListener(OnButtonPressed);
		}

		private void OnButtonPressed()
		{
			ShowChooseCollectibleSignal.Dispatch();
			SendOpenShopAnalyticsEvent();
		}
		
		private void SendOpenShopAnalyticsEvent()
		{
			// The four balances are read from the inventory at the moment of the click and cast to
			// int, so the event carries what the player held when opening the shop.
			var gold = (int) PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Gamechips;
			var coins = (int) PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Gold;
			var hearts = (int) PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Hearts;
			var crystals = (int) PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.RewardPoints;
			AnalyticsEvents.SendShopOpenEvent(buttonID, gold, coins, hearts, crystals);
		}
	}
}
