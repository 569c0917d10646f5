/*
 * Loads the welcome gift window prefab and instantiates it with the injector. It then dispatches
 * the window to the window manager and sends a welcome-page analytics event tagged "claim".
 */
using Assets.Scripts.ActionPool.Analytics;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.ActionPool.WelcomeScreen
{
    public class ShowClaimWelcomeGiftCommand : Command
    {
        [Inject]
        public ShowWindowSignal ShowWindowSignal { get; set; }

        [Inject]
        public strange.extensions.injector.api.IInjector Injector { get; set; }

        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }

        public override void Execute()
        {
            // Instantiating through the injector lets the window's components receive their
            // injected dependencies.
            GameObject window = GameObjectHelper.InstantiateWithSubPrefabs(Resources.Load("Prefabs/ActionPool/WelcomeScreen/ClaimWelcomeGiftWindow") as GameObject, Injector);
            WindowContentVO window_vo =
                new WindowContentVO(window, false, Window.OTHER);
            ShowWindowSignal.Dispatch(window_vo);
            AnalyticsEvents.SendShowWelcomePageEvent("claim");
        }
    }
}
