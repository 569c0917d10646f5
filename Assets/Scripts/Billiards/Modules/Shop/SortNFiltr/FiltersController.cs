/*
 * Routes filter lock and unlock signals to the matching child toggle. At construction it indexes
 * every FilterSelectorController among its children by filter type, then subscribes to both
 * signals, and OnDestroy unsubscribes them.
 */
using Assets.Scripts.Common.Helpers;
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.Shop.SortNFiltr
{
	public class FiltersController : StrangeBehaviour
	{
        [Inject]
        public FilterLockSignal filterLock { get; set; }

        [Inject]
        public FilterUnlockSignal filterUnlock { get; set; }


        Dictionary<FilterType, FilterSelectorController> filters = new Dictionary<FilterType, FilterSelectorController>();


        [PostConstruct]
        public void OnPostConstruct()
        {
            // Without arguments this skips inactive children, so their types receive no lock or
            // unlock.
            FilterSelectorController[] contents = GetComponentsInChildren<FilterSelectorController>();
            foreach (var item in contents)
            {
                var type = item.GetFilterType();
                // Dictionary.Add throws if two children report the same filter type, so each type
                // must appear only once under this object.
                filters.Add(type, item);
            }

            filterLock.AddListener(OnFilterLock);
            filterUnlock.AddListener(OnFilterUnlock);
        }

        /// <summary>
        /// A type with no child selector is ignored, both here and in OnFilterUnlock.
        /// </summary>
        private void OnFilterLock(FilterType type)
        {
            FilterSelectorController controller;
            if (filters.TryGetValue(type, out controller))
            {
                controller.Lock();
            }
        }

        private void OnFilterUnlock(FilterType type)
        {
            FilterSelectorController controller;
            if (filters.TryGetValue(type, out controller))
            {
                controller.Unlock();
            }
        }

        protected override void OnDestroy()
        {
            filterLock.RemoveListener(OnFilterLock);
            filterUnlock.RemoveListener(OnFilterUnlock);
        }
    }
}
