/*
 * Request and prepared signal pairs for each shop section. A request signal has no payload, and
 * its matching prepared signal delivers the list of ShopItemVO entries for that section's view.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using strange.extensions.signal.impl;
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.Shop
{
    public class PowerUpsShopViewDataRequestedSignal : Signal
    {

    }

    public class PowerUpsShopViewDataPreparedSignal : Signal<List<ShopItemVO>>
    {

    }

    public class ScratchcardsShopViewDataRequestedSignal : Signal
    {

    }

    public class ScratchcardsShopViewDataPreparedSignal : Signal<List<ShopItemVO>>
    {

    }

    public class GamechipsShopViewDataRequestedSignal : Signal
    {

    }

    public class GamechipsShopViewDataPreparedSignal : Signal<List<ShopItemVO>>
    {

    }

    public class GoldShopViewDataRequestedSignal : Signal
    {

    }

    public class GoldShopViewDataPreparedSignal : Signal<List<ShopItemVO>>
    {

    }

    /// <summary>
    /// Signals with no payload that mark the start and the end of a switch of shop content.
    /// </summary>
    public class ShopContentSwitchingSignal : Signal
    {

    }

    public class ShopContentSwitchedSignal : Signal
    {

    }
}
