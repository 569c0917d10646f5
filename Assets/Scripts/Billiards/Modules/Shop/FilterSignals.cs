/*
 * StrangeIoC signals that carry a FilterType between the filter toggles, the filter commands and
 * FiltersController, plus a signal with no payload for clearing the filters.
 */
using Assets.Scripts.Billiards.Modules.Shop.SortNFiltr;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Shop
{
    public class FilterClickedSignal : Signal<FilterType> { }
    public class FilterLockSignal : Signal<FilterType> { }
    public class FilterUnlockSignal : Signal<FilterType> { }
    public class FiltersClearSignal : Signal { }

    public class FilterCreatedSignal : Signal<FilterType> { }
}
