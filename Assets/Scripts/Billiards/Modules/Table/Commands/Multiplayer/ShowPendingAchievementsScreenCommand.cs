/*
 * Builds the achievement notification window from its prefab and shows it through the window
 * manager, wiring the injected callback to the window's OK action.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.Table.AchievementNotification;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    public class ShowPendingAchievementsScreenCommand : Command
    {
        [Inject]
        public IInjector Injector { get; set; }

        [Inject]
        public UnityAction CallbackAction { get; set; }
        
        [Inject]
        public AppStateModel AppStateModel { get; set; }
        
        [Inject]
        public PendingAchievementsModel PendingAchievementsModel { get; set; }
        
        [Inject]
        public ShowWindowSignal ShowWindowSignal { get; set; }

        public override void Execute()
        {
            // Resources.Load returns null when nothing exists at this path.
            GameObject achievementNotification = GameObjectHelper.InstantiateWithSubPrefabs((GameObject)Resources.Load("Prefabs/Table/AchievementsNotification/AchievementNotification"),  Injector);
            AchievementNotificationController achievementsNotificationController = achievementNotification.GetComponent<AchievementNotificationController>();
            
            // Injection runs before CallbackActionOnOK, so the controller's injected members are
            // set by the time the callback is registered.
            Injector.Inject(achievementsNotificationController);
            // When PrepareEndGameSummaryCommand dispatches this, the callback is its
            // OnPendingAchievementsShown, which shows results and releases that command, so OK
            // must invoke it.
            achievementsNotificationController.CallbackActionOnOK(CallbackAction);
           
            var windowContentVO = new WindowContentVO(achievementNotification, true, Window.OTHER, true);
            ShowWindowSignal.Dispatch(windowContentVO);
        }
    }
}
