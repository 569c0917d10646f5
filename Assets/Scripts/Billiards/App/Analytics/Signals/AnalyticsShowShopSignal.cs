/*
 * StrangeIoC signal dispatching a single ShopButtonID value to its listeners.
 */
using Assets.Scripts.ActionPool.Analytics.Helper;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.Analytics.Signals
{
    public class AnalyticsShowShopSignal : Signal<ShopButtonID>
    {
    }

}
