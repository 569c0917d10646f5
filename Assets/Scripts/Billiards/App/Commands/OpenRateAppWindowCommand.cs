/*
 * Loads the rate-app window prefab from Resources and instantiates it through the injector so its
 * sub-prefabs get their dependencies. It then wraps the instance in a WindowContentVO of kind
 * OTHER and asks the window manager to show it through ShowWindowSignal.
 */
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using UnityEngine;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.WindowManager;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class OpenRateAppWindowCommand : Command
    {
        [Inject]
        public IInjector Injector{ get; set; }
        [Inject]
        public ShowWindowSignal ShowWindowSignal{ get; set; }
		
        public override void Execute()
        {
            GameObject rateAppPrefab = Resources.Load<GameObject>("Prefabs/RateYourApp/RateYourAppWindow");
			// A new instance is created on every execution.
			GameObject rateAppWindow = GameObjectHelper.InstantiateWithSubPrefabs(rateAppPrefab, Injector);
			WindowContentVO contentVO = new WindowContentVO(rateAppWindow, true, Window.OTHER, true, null);
            ShowWindowSignal.Dispatch(contentVO);
        }
    }
}
