/*
 * Set of the currently selected filter types; Reset simply clears it.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.Shop.SortNFiltr
{
    public class FiltersModel : HashSet<FilterType>
    {
        public void Reset()
        {
            Clear();
        }
    }
}
