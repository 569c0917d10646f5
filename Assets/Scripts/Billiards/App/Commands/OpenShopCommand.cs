/*
 * Opens the shop. It marks the shop as seen, activates the injected scene object, injects and
 * spawns its sub-prefabs, switches multi-touch off, and shows the object as the SHOP window.
 * Unlike the prefab-based windows, it reuses one existing scene object instead of creating a new
 * one.
 */
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Services;
using UnityEngine;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Shop.Models;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class OpenShopCommand : Command
    {
        [Inject]
        public ShowWindowSignal ShowWindowSignal{ get; set; }
        [Inject]
        public DisableMultitouchSignal DisableMultitouchSignal{ get; set; }
        [Inject("ShopScene")]
        public GameObject shopScene{ get; set; }
        [Inject]
        public IInjector Injector{ get; set; }
		[Inject]
		public ShopModel ShopModel{ get; set; }
		
        public OpenShopCommand()
        {
        }

        public override void Execute()
        {
            // The flag is set on every execution, even if the shop was opened before.
            ShopModel.ShopWasSeenByPlayer = true;
            shopScene.SetActive (true);
            GameObjectHelper.InjectAndSpawnSubPrefabs (shopScene, Injector);                

            // Multi-touch stays off while the shop is open; this command does not turn it back on.
            DisableMultitouchSignal.Dispatch();
            ShowWindowSignal.Dispatch(new WindowContentVO(shopScene, true, Window.SHOP, false, null));
        }
    }
}
