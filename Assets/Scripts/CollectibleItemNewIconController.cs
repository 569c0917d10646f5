/*
 * Shows a tile's new-item marker while the item is owned, has not been used and has not been
 * force-hidden. The marker is recomputed when UsedCollectibles raises OnAddNewItem, when the table
 * items change, and once on each pool start.
 */
using Assets.Scripts.ActionPool.ChooseCollectible.Items;
using Assets.Scripts.ActionPool.ChooseCollectible.Models;
using Assets.Scripts.ActionPool.Collectible.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

public class CollectibleItemNewIconController : StrangeBehaviour, IPoolableBehaviour
{
	[Inject]
	public UsedCollectibles UsedCollectibles { get; set; }

	[Inject]
	public PlayerGamestateModel PlayerGamestateModel { get; set; }
	
	[SerializeField]
	private CollectibleItemModelController ModelController;
	
	[SerializeField]
	private GameObject View;

	/// <summary>
	/// Cleared when the tile returns to the pool.
	/// </summary>
	private bool forcedHidden;

	public void StartAfterPool()
	{
		UsedCollectibles.OnAddNewItem += UpdateView;
		PlayerGamestateModel.PlayerInventoryModel.TableItems.ValueChanged += UpdateView;
		// Called directly so the marker is correct before either event fires.
		UpdateView();
	}

	public void OnReturnToPool()
	{
		View.SetActive(true);
		forcedHidden = false;
		UsedCollectibles.OnAddNewItem -= UpdateView;
		PlayerGamestateModel.PlayerInventoryModel.TableItems.ValueChanged -= UpdateView;
	}

	protected override void OnDestroy()
	{
		if (UsedCollectibles != null)
		{
			UsedCollectibles.OnAddNewItem -= UpdateView;
		}
		if (PlayerGamestateModel != null)
		{
			PlayerGamestateModel.PlayerInventoryModel.TableItems.ValueChanged -= UpdateView;
		}
		
		base.OnDestroy();
	}

	public bool ShowNewIcon()
	{
		// Unowned items never show the marker, whatever their used state.
		if (!PlayerGamestateModel.PlayerInventoryModel.TableItems.Value.Contains(ModelController.Model.Value))
		{
			return false;
		}

		if (forcedHidden)
		{
			return false;
		}

		var collectibleId = ModelController.Model.Value.id;
		return !UsedCollectibles.IsUsed(collectibleId);
	}
	
	private void UpdateView()
	{
		View.SetActive(ShowNewIcon());
	}

	public void ForceHideIcon()
	{
		// Only sets the flag; the marker hides on the next UpdateView, which either subscribed
		// event triggers.
		forcedHidden = true;
	}
}
