/*
 * Toggles one filter type in the shared FiltersModel when its selector is clicked, then sends lock
 * or unlock signals so that the last selected filter cannot be cleared. Every created filter is
 * added to the model at start, so all filters begin selected. Example with A, B and C selected:
 * clicking A leaves B and C; clicking B leaves only C, which gets a lock signal; clicking A again
 * adds A and sends unlock to both A and C.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Shop.SortNFiltr
{
    public class FilterClickedCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public FilterType filterType { get; set; }

        [Inject]
        public FilterLockSignal filterLock { get; set; }

        [Inject]
        public FilterUnlockSignal filterUnlock { get; set; }

        [Inject]
        public FiltersModel activeFilters { get; set; }


        /// <summary>
        /// A filter that is not in the model gets selected, and one already in it gets deselected.
        /// </summary>
        public override void Execute()
        {
            if (CanSelectFilter())
            {
                SelectFilter();
            }
            else
            {
                DeselectFilter();
            }
        }

        private bool CanSelectFilter()
        {
            return !activeFilters.Contains(filterType);
        }

        private void SelectFilter()
        {
            activeFilters.Add(filterType);
            UnlockAllFiltersForSelection();
        }

        private void DeselectFilter()
        {
            activeFilters.Remove(filterType);
            if (OnlyOneFilterSelected())
            {
                LockLastSelectedFilter();
            }
        }

        private bool OnlyOneFilterSelected()
        {
            return activeFilters.Count == 1;
        }

        private void UnlockAllFiltersForSelection()
        {
            SendSignalToActiveFilters(filterUnlock);
        }

        private void LockLastSelectedFilter()
        {
            SendSignalToActiveFilters(filterLock);
        }

        private void SendSignalToActiveFilters(Signal<FilterType> signal)
        {
            foreach (var filter in activeFilters)
            {
                signal.Dispatch(filter);
            }
        }
    }
}
