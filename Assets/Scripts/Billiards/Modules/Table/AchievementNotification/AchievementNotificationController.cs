/*
 * Shows a window with one item per pending achievement and closes it through the OK button. Start
 * wires the button, sets the heading text, then builds an item for each achievement from
 * GetPendingAchievements(false) inside the horizontal layout. The text of each item is refreshed
 * after a short delay, and the enclosing ScrollRect is reset to its left end after twice that
 * delay. OK dispatches CloseTopWindowSignal, then runs the one callback stored by
 * CallbackActionOnOK. Destroying the window removes the button listener and calls Remove on the
 * pending-achievements model.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Billiards.App;
using Assets.Scripts.Billiards.App.Analytics;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Components.UIComponents;
using Assets.Scripts.Billiards.App.Helpers.Vocabulary;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.App.WindowManager.Controllers;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Achievements;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using strange.extensions.injector.api;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Table.AchievementNotification
{
    public class AchievementNotificationController :WindowController
    {       
        [Inject]
        public PendingAchievementsModel PendingAchievementsModel { get; set; }
        [Inject]
        public AppStateModel AppStateModel { get; set; }
        [Inject]
        public CloseTopWindowSignal CloseTopWindowSignal { get; set; }

        [Inject]
        public IInjector Injector {
            get;
            set; 
        }

        [Inject]
        public BilliardsAssetManager AssetManager { get; set; }

        [Inject]
        public IVocabularyService VocabularyService { get; set; }

        [SerializeField]
        private HorizontalLayoutGroup scrollGroup;

        [SerializeField] private GameObject achievementItemPrefab;

        /// <summary>
        /// Seconds before each item's bitmap-font text is refreshed; the scroll reset waits twice
        /// this long.
        /// </summary>
        [SerializeField]
        private float textRefreshDelay=0.05f;

        /// <summary>
        /// Indexed by achievement Id, then by zero-based level, to pick an item's sprite.
        /// </summary>
        [SerializeField] private List<AchievementSprites> achievementSprites=new List<AchievementSprites>();

        [SerializeField]
        private VocabularyTextSetter congratulationsText;

        [SerializeField]
        private Button okButton;

        /// <summary>
        /// Only one callback is kept; a later CallbackActionOnOK replaces the earlier one.
        /// </summary>
        private UnityAction onCloseWindowAction;

        protected override void Start()
        {
            base.Start();
            // Init runs before the items are built, so the button listener exists before the
            // window has content.
            Init();
            List<AchievementModel> achievementsPending = PendingAchievementsModel.GetPendingAchievements(false);
            congratulationsText.Set("IDS_CONGRATULATIONS");
            ProcessPendingAchievements(achievementsPending);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            okButton.onClick.RemoveListener(CloseWindow);
            // Runs when the window is destroyed, so it happens however the window was closed, not
            // only through OK.
            PendingAchievementsModel.Remove();
        }

        public override void Activate()
        {
            base.Activate();
            gameObject.SetActive(true);
        }
        
        private void Init()
        {
            okButton.onClick.AddListener(CloseWindow);
        }

        private void CloseWindow()
        {
            // The close signal is dispatched before the stored callback runs, and the callback is
            // skipped when none was set.
            CloseTopWindowSignal.Dispatch();
            if (onCloseWindowAction!=null)
            {
                onCloseWindowAction();
            }
        }

        private void ProcessPendingAchievements(List<AchievementModel> achievementsPending)
        {
            List<GameObject> items=new List<GameObject>(achievementsPending.Count);
            foreach (var achievementData in achievementsPending)
            {
                // The item is injected before SetupItem so its injected members are set when it
                // configures itself.
                AchievementNotifItemController achievementItem = Instantiate(achievementItemPrefab).GetComponent<AchievementNotifItemController>();
                Injector.Inject(achievementItem);
                // Passing false keeps the prefab's local layout values rather than its world
                // position, so the layout group places it.
                achievementItem.gameObject.transform.SetParent(scrollGroup.transform, false);
                // Levels are one-based in the model and zero-based in the sprite list: level 3
                // uses sprites[2], and level 0 or 1 both clamp to sprites[0].
                int level =achievementData.Level-1;
                level = Mathf.Max(level, 0);
                achievementItem.SetupItem(achievementData.Id, level, achievementSprites[achievementData.Id].sprites[level]);
                items.Add(achievementItem.gameObject);
            }

            foreach (var item in items)
            {
                GDBitmapFont[] textComponents = item.GetComponentsInChildren<GDBitmapFont>();
                foreach (var textComponent in textComponents)
                {
                    // SetUpdate(true) runs the delay on unscaled time, so the refresh still fires
                    // while the game's time scale is zero.
                    DOVirtual.DelayedCall(textRefreshDelay, textComponent.AfterUpdateText).SetUpdate(true);
                }
            }

            // With the default delay of 0.05, text refreshes at 0.05 s and the scroll resets at
            // 0.1 s, after the text refresh has already happened.
            DOVirtual.DelayedCall(textRefreshDelay * 2, () =>
             {
                 // A normalized position of 0 shows the leftmost items first.
                 scrollGroup.GetComponentInParent<ScrollRect>().horizontalNormalizedPosition = 0;
             }).SetUpdate(true);


        }

        public void CallbackActionOnOK(UnityAction action)
        {
            onCloseWindowAction = action;
        }
    }
}
