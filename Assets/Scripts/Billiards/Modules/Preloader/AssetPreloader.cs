/*
 * Drives the startup loading screen. Start builds a preloader task manager, keeps the screen
 * awake, picks a quality level from the screen's pixel count, registers the loading tasks with
 * sequence ids, announces that loading began and starts the manager one DOTween tick later. It
 * also turns off anti-aliasing and lowers resolution on high-DPI screens. Each frame the manager's
 * progress is mirrored onto the bar and a percent label. On completion it dispatches
 * LoadingFinishedSignal and destroys the loader object.
 */
using System;
using System.Linq;
using Assets.Scripts.ActionPool.Analytics;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.TextFormaters;
using Assets.Scripts.Billiards.Modules.Preloader.Tasks;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using JetBrains.Annotations;
using UnityEngine;
using strange.extensions.injector.api;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Preloader
{
    public class AssetPreloader: StrangeBehaviour
    {
        [SerializeField]
        private GameObject loaderGameObject;

        [SerializeField]
        private Image loadingBar;

        [SerializeField]
        private VocabularyTextSetter loadingText;
        
        private AssetsPreloaderTaskManager assetsPreloaderManager;

        [Inject]
        [UsedImplicitly]
        public BilliardsAssetManager AssetManager { get; set; }

        [Inject]
        [UsedImplicitly]
        public LoadingFinishedSignal LoadingFinishedSignal { get; set; }

        [Inject]
        [UsedImplicitly]
        public LoadingStartedSignal LoadingStartedSignal { get; set; }

        [Inject]
        [UsedImplicitly]
        public IInjector Injector { get; set; }

        [Inject]
        [UsedImplicitly]
        public AnalyticsEvents AnalyticsEvents { get; set; }

        [Inject]
        [UsedImplicitly]
        public AnalyticsService AnalyticsService { get; set; }

        [Inject]
        [UsedImplicitly]
        public ICoroutineRunner RoutineRunner { get; set; }

        protected override void Start()
        {
            base.Start();
            assetsPreloaderManager = new AssetsPreloaderTaskManager();
            // The manager is created with new, so it gets its dependencies only through this
            // explicit Inject call.
            Injector.Inject(assetsPreloaderManager);

            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            Application.backgroundLoadingPriority = ThreadPriority.High;

            // Pixel count decides the level: 1024x600 (614400) picks SD, while 1280x720 (921600)
            // picks HD.
            if (Screen.currentResolution.height * Screen.currentResolution.width <= 786432) // 1024x768
            {
                QualitySettings.SetQualityLevel(QualitySettings.names.ToList().IndexOf("SD"));
            }
            else
            {
                QualitySettings.SetQualityLevel(QualitySettings.names.ToList().IndexOf("HD"));
            }

            // Sequence ids 1, 6 and 8 are each shared by two tasks; tasks without an id take
            // AddTask's default.
            assetsPreloaderManager.AddTask<CreateModalWindowPreloaderTask>();
            assetsPreloaderManager.AddTask<AssetsBundlesPreloaderTask>();
            assetsPreloaderManager.AddTask<AssetsBundlesNonBlockingPreloader>(1);
            
            assetsPreloaderManager.AddTask<CreateGlobalServicesPreloaderTask>(1);
            assetsPreloaderManager.AddTask<CheckMaintenancePreloaderTask>(sequenceId: 2);
            assetsPreloaderManager.AddTask<CheckUpdatePreloaderTask>(sequenceId: 3);
           
            assetsPreloaderManager.AddTask<AssetsHolderPreloaderTask>(sequenceId: 4);
            assetsPreloaderManager.AddTask<CreateSettingsPreloaderTask>(sequenceId: 6);
            assetsPreloaderManager.AddTask<CreateTopBarPreloaderTask>(sequenceId: 6);
            assetsPreloaderManager.AddTask<HideBackgroundImagePreloaderTask>(sequenceId: 8);
            assetsPreloaderManager.AddTask<CreateLobbyPreloaderTask>(sequenceId: 8);

            // Subscribed before the deferred Start below, so the completion event cannot fire
            // unheard.
            assetsPreloaderManager.OnComplete += AssetsPreloaderManagerOnComplete;
            LoadingStartedSignal.Dispatch();


            // A zero-delay call defers Start to a DOTween update, so the rest of this method,
            // including the DPI adjustments, runs first.
            DOVirtual.DelayedCall(0 , ()=>
            {
                assetsPreloaderManager.Start();
            });
            
            // Screen.dpi is 0 when Unity cannot determine it, so neither adjustment applies then.
            ResolveAntiAlisasing(250);
            ResolveResolution(300);
        }

        private void ResolveAntiAlisasing(float dpiThreshold)
        {
            if (Screen.dpi >= dpiThreshold)
            {
                QualitySettings.antiAliasing = 0;
            }
        }

        private void ResolveResolution(float maxDPI)
        {
            if (Screen.dpi > maxDPI)
            {
                // Multiplying before dividing keeps integer precision: 2560x1440 becomes
                // 1920x1080.
                int width = Screen.currentResolution.width * 3 / 4;
                int height = Screen.currentResolution.height * 3 / 4;
                Screen.SetResolution(width, height, true);
            }
        }

        private void AssetsPreloaderManagerOnComplete(object sender, EventArgs e)
        {
            // Listeners run before the loader object is destroyed.
            LoadingFinishedSignal.Dispatch();
            Destroy(loaderGameObject);
        }
        
        private void Update()
        {
            SetProgressBar();
        }

        private void SetProgressBar()
        {
            // fillAmount is clamped to 0..1 and the label truncates it, so 0.657 shows 65%.
            loadingBar.fillAmount = assetsPreloaderManager.Progress;
            loadingText.Set(
                    "IDS_LOADING",
                    new AppendTextFormater(string.Empty, " {0}%", (int) (loadingBar.fillAmount * 100)));
        }
    }
}
