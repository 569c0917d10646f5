/*
 * Drives one pocket's marker from PocketDeclarationModel and reports clicks on its hit area. While
 * SelectHole is true the marker pulses as a choice, and when SelectHole turns false the marker is
 * cleared. A later SelectedHoleID change lights only the marker whose ID matches. A click sends
 * this marker's ID to TableService only while selection is on. Handlers are attached in
 * StartAfterPool and detached in OnReturnToPool.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Services;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.PocketDeclaration
{
    internal class PocketDeclarationController : StrangeBehaviour, IPoolableBehaviour
	{
		[Inject]
		public TableService TableService { get; set;}

		[Inject]
		public PocketDeclarationModel PocketDeclarationModel { get; set; }

		[SerializeField]
		private PocketDeclarationMarker marker;

		[SerializeField]
		private HitAreaController hitArea;

		public void StartAfterPool()
		{
			PocketDeclarationModel.SelectHole.ValueChanged += OnSelectHoleChanged;
			PocketDeclarationModel.SelectedHoleID.ValueChanged += OnSelectedHoleIDChanged;
			hitArea.MouseDown += OnClick;
		}

		public void OnReturnToPool()
		{
			PocketDeclarationModel.SelectHole.ValueChanged -= OnSelectHoleChanged;
			PocketDeclarationModel.SelectedHoleID.ValueChanged -= OnSelectedHoleIDChanged;
			hitArea.MouseDown -= OnClick;
		}

		private void OnSelectHoleChanged()
        {
            if (PocketDeclarationModel.SelectHole.Value)
            {
                marker.ActiveSelectMark();
            }
            else
            {
                marker.DeactivateMark();
            }
        }

		private void OnSelectedHoleIDChanged()
		{
			if (!PocketDeclarationModel.SelectHole.Value)
			{
				marker.ActiveSelectedMark (PocketDeclarationModel.SelectedHoleID.Value);
			} 
		}

		public void OnClick()
		{
			// Clicks made while selection is off are dropped.
			if (PocketDeclarationModel.SelectHole)
			{
				TableService.SendSelectHole (this.marker.ID);
			}
		}
	}
}
