/*
 * Signal that carries a list of ShopItemBaseVO items to its bound listeners.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using strange.extensions.signal.impl;
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.Shop
{
    public class ReturnShopItemsSignal : Signal<List<ShopItemBaseVO>>
    {
    }
}
