/*
 * Resizes the shop grid when the tab changes. The cues tab uses one column and every other tab
 * uses three, and the cell width is then recomputed to fill the row.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.ChooseCollectible
{
	public class ItemsGridController : StrangeBehaviour, IPoolableBehaviour
	{
		[Inject]
		public SwitchTabSignal SwitchTabSignal { get; set; }
		
		private GridLayoutGroup GridLayoutGroup;

		public void StartAfterPool()
		{
			GridLayoutGroup = GetComponent<GridLayoutGroup>();
			SwitchTabSignal.AddListener(OntabSwitched);
		}

		private void OntabSwitched(ChooseCollectibleTab tab)
		{
			switch (tab) 
			{
				case ChooseCollectibleTab.CUES:
					SetCellsToCueView();
					break;
				
				default:
					SetCellToRegular();
					break;
			}

			UpdateCellsSize();
		}

		private void UpdateCellsSize()
		{
            
			// Only a fixed-column grid is resized. The width left after horizontal padding is
			// split evenly: a 960-wide rect with 60 padding gives 900 for one cue column, or 300
			// per cell for three columns.
			if (GridLayoutGroup.constraint == GridLayoutGroup.Constraint.FixedColumnCount)
			{
				var availableSpace = GetComponent<RectTransform>().rect.width - GridLayoutGroup.padding.horizontal;
				GridLayoutGroup.cellSize = new Vector2(availableSpace / GridLayoutGroup.constraintCount, GridLayoutGroup.cellSize.y);
			}
			  
		}

		public void OnReturnToPool()
		{
			SwitchTabSignal.RemoveListener(OntabSwitched);
		}

		private void SetCellsToCueView()
		{
			GridLayoutGroup.constraintCount = 1;
		}

		private void SetCellToRegular()
		{
			GridLayoutGroup.constraintCount = 3;
		}
	}
}
