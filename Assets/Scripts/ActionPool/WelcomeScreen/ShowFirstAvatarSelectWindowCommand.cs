/*
 * Loads the first-avatar selection window prefab and instantiates it with the injector. It then
 * shows the window through the window manager and sends a welcome-page analytics event tagged
 * "avatar". CheckForUncompletedWelcomeActionsCommand triggers this step when the player has not
 * yet chosen a first avatar.
 */
using Assets.Scripts.ActionPool.Analytics;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.ActionPool.WelcomeScreen
{
    public class ShowFirstAvatarSelectWindowCommand : Command
    {
        [Inject]
        public ShowWindowSignal ShowWindowSignal { get; set; }

        [Inject]
        public strange.extensions.injector.api.IInjector Injector { get; set; }

        [Inject]
        public CloseTopWindowSignal CloseTopWindowSignal { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }

        public override void Execute()
        {
            // The prefab is loaded from Resources by path. Instantiating through the injector lets
            // the window's components receive their dependencies.
            GameObject firstAvatarSelectWindow = GameObjectHelper.InstantiateWithSubPrefabs(Resources.Load("Prefabs/ActionPool/WelcomeScreen/ChooseFirstAvatarWindow") as GameObject, Injector);
            WindowContentVO window_vo =
                 new WindowContentVO(firstAvatarSelectWindow, false, Window.OTHER);
            ShowWindowSignal.Dispatch(window_vo);
            AnalyticsEvents.SendShowWelcomePageEvent("avatar");
        }
    }
}
