/*
 * Registers in-app purchase products with the native shop service. Execute builds a fixed list of
 * three products that share the item value "coins" and one bundle identifier, each with its own id
 * and SKU. It passes the list to InitPaymentsInfo in a single call.
 */
using System.Collections.Generic;
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using UnityEngine;
using Assets.Scripts.Velvet;
using Assets.Scripts.Billiards.Modules.Shop.Models;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class RegisterNativePaymentsCommand : Command
    {   
        [Inject]
        public ShopModel ShopModel{ get; set; }
        [Inject]
        public INativeShopService nativeShopService{ get; set; }
        
        public override void Execute()
        {
            List<NativeShopItemData> payments = new List<NativeShopItemData>();
            // The arguments are id, item, bundle identifier, store SKU and a flag, in the same
            // order RegisterPayments uses.
            payments.Add(new NativeShopItemData("1", "coins", "com.example.timecues", "gem_50", true));
            payments.Add(new NativeShopItemData("2", "coins", "com.example.timecues", "gem_325", true));
            payments.Add(new NativeShopItemData("3", "coins", "com.example.timecues", "gem_1450", true));
            nativeShopService.InitPaymentsInfo(payments);
        }

        /// <summary>
        /// Builds the same kind of list from any ShopItemVO subtype by mapping Id, Item,
        /// BundleIdentifier and ShopSku, always passing true as the flag.
        /// </summary>
        private void RegisterPayments<T>(List<T> payments) where T : ShopItemVO
        {
            List<NativeShopItemData> shopItems = new List<NativeShopItemData>();

            foreach(T vo in payments)
            {
                shopItems.Add(new NativeShopItemData(vo.Id, vo.Item, vo.BundleIdentifier, vo.ShopSku, true));
            }

            nativeShopService.InitPaymentsInfo(shopItems);
        }
    }
}
