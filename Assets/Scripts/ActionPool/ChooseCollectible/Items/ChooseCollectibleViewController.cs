/*
 * Keeps a collectible tile's lock, view and buy parts in step with the inventory. It stays
 * subscribed to table-item changes while the tile is out of the pool and sets all three parts
 * active again when the tile goes back.
 */
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.ActionPool.ChooseCollectible.Items
{
	public class ChooseCollectibleViewController : StrangeBehaviour, IPoolableBehaviour
	{
		[Inject]
		public PlayerGamestateModel PlayerGamestateModel { get; set; }
		
		[SerializeField]
		private GameObject BuyView;

		[SerializeField]
		private GameObject Lock;
		
		[SerializeField]
		private GameObject View;
			
		[SerializeField]
		private CollectibleItemModelController ModelController;
		
		public void StartAfterPool()
		{
			PlayerGamestateModel.PlayerInventoryModel.TableItems.ValueChanged += OnTableItemsChanged;
			// Called once directly so the tile shows the current inventory before any change event
			// arrives.
			OnTableItemsChanged();
		}

		public void OnReturnToPool()
		{
			PlayerGamestateModel.PlayerInventoryModel.TableItems.ValueChanged -= OnTableItemsChanged;
			
			View.SetActive(true);
			Lock.SetActive(true);
			BuyView.SetActive(true);
		}

		protected override void OnDestroy()
		{
			if (PlayerGamestateModel != null)
			{
				PlayerGamestateModel.PlayerInventoryModel.TableItems.ValueChanged -= OnTableItemsChanged;
			}
			base.OnDestroy();
		}

		private void OnTableItemsChanged()
		{
			// There are three cases. An owned item shows View only. An unowned visible item shows
			// View plus BuyView. An unowned hidden item shows only Lock and leaves BuyView as it
			// was.
			var needLock = !PlayerGamestateModel.PlayerInventoryModel.TableItems.Value.Contains(ModelController.Model.Value);;
			
			if (needLock && ModelController.Model.Value.hidden)
			{				
				View.SetActive(false);
				Lock.SetActive(true);
			}
			else
			{				
				Lock.SetActive(false);
				View.SetActive(true);				
				BuyView.SetActive(needLock);
			}

		}

	}
}
