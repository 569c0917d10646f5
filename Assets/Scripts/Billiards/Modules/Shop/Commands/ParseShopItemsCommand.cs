using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Shop.Commands
{
    /// <summary>
    /// Fills the shop's gold and gamechips tabs from the "shop" section of the config, then announces them.
    /// </summary>
    public class ParseShopItemsCommand : Command
    {
        [Inject]
        public JSON jsonData { get; set; }

        [Inject]
        public ShopModel ShopModel { get; set; }

        [Inject]
        public ShopItemsParsedSignal ShopItemsParsedSignal { get; set; }

        public override void Execute()
        {
            JSON shop = jsonData["shop"];
            ParseTab(shop["gold"], ShopModel.goldShopItemsModel.ShopItems);
            ParseTab(shop["gamechips"], ShopModel.gamechipsShopItemsModel.ShopItems);
            ShopItemsParsedSignal.Dispatch();
        }

        void ParseTab(JSON items, List<ShopItemVO> tab)
        {
            tab.Clear();
            foreach (JSON item in items.list)
            {
                // A store product by its id and sku; the native shop service writes in the store's price.
                tab.Add(new ShopItemVO { Id = item["id"].str, ShopSku = item["sku"].str });
            }
        }
    }
}
