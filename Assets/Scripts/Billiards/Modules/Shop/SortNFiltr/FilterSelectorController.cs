/*
 * Sits on a UI Toggle for one filter type. At construction it caches the Toggle and announces its
 * type with FilterCreatedSignal, and when selected it sends FilterClickedSignal. FiltersController
 * finds it through GetFilterType and calls Lock and Unlock to switch whether the toggle is
 * interactable.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Shop.SortNFiltr
{
    public class FilterSelectorController : StrangeBehaviour
    {
        [SerializeField]
        private FilterType filterType;

        [Inject]
        public FilterClickedSignal filterClicked { get; set; }

        [Inject]
        public FilterCreatedSignal filterCreated { get; set; }


        private Toggle filterToggle;
        private bool locked;


        [PostConstruct]
        public void OnPostConstruct()
        {
            filterToggle = this.GetComponent<Toggle>();
            filterCreated.Dispatch(filterType);
        }

        /// <summary>
        /// The click is dispatched only while the locked flag is false.
        /// </summary>
        public void OnFilterSelected()
        {
            if (FilterIsUnlocked())
            {
                filterClicked.Dispatch(filterType);
            }
        }

        private bool FilterIsUnlocked()
        {
            return !locked;
        }

        public void Lock()
        {
            filterToggle.interactable = false;
        }

        public void Unlock()
        {
            filterToggle.interactable = true;
        }

        public FilterType GetFilterType()
        {
            return filterType;
        }
    }
}
