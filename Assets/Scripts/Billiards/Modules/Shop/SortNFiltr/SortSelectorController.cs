/*
 * Casts a sort choice index straight to SortingType, so option n must match enum value n, then
 * logs the result and dispatches SortingSelectedSignal.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Shop.SortNFiltr
{
    public class SortSelectorController : StrangeBehaviour
    {
        [Inject]
        public SortingSelectedSignal SortingSelected { get; set; }

        public void OnSortingSelected(int selection)
        {
            var sorting = (SortingType)selection;
            Debug.Log("Selected sorting: " + sorting);
            SortingSelected.Dispatch(sorting);
        }
    }
}
