/*
 * Signal carrying the SortingType chosen in the shop's sort selector.
 */
using Assets.Scripts.Billiards.Modules.Shop.SortNFiltr;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Shop
{
    public class SortingSelectedSignal : Signal<SortingType>
    {

    }
}
