/*
 * Bootstraps the application from the scene's root object. Awake sets the global frame rate,
 * background running and DOTween capacity, then builds a ConfigurableMVCSContext from a list of
 * context configurators and gives it OnStartContext. Once the context starts, OnStartContext
 * resolves RootStartSignal from the injection binder and dispatches it. Start, which Unity runs
 * after every Awake, initializes AppsFlyer through the injected service. Quitting the application
 * flags ApplicationModel as terminating.
 */
using System.Collections.Generic;
using DG.Tweening;
using strange.extensions.context.impl;
using UnityEngine;
using Assets.Scripts.Billiards.App.Context;
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.ActionPool.Collectible;
using Assets.Scripts.ActionPool.Currency;
using Assets.Scripts.ActionPool.Gacha;
using Assets.Scripts.ActionPool.PowerUp;
using Assets.Scripts.ActionPool.ResultsScreen;
using Assets.Scripts.ActionPool.WelcomeScreen;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.ActionPool.PreMatching;
using Assets.Scripts.ActionPool.ChooseCollectible;

namespace Assets.Scripts.Billiards.App
{
    public class RootContextView : ContextView
    {
        public RootContextView()
        {
        }

        [Inject] public AppStateModel AppStateModel { get; set; }
        [Inject] public AppsFlyerService AppsFlyerService { get; set; }
        [Inject]
        public ApplicationModel ApplicationModel { get; set; }

        void Awake()
        {
            Application.targetFrameRate = 60;
            Application.runInBackground = true;
            // Preallocates room for 2000 tweeners and 100 sequences in DOTween's pools.
            DOTween.SetTweensCapacity(2000, 100);

            var contexts = new List<AbstractContextConfigurator>();

            contexts.Add(new RootContext());
            contexts.Add(new PowerUpContextConfig());
            contexts.Add(new ResultScreenContextConfig());
            contexts.Add(new CurrencyWindowsContextConfig());
            contexts.Add(new WelcomeScreenContextConfig());
            contexts.Add(new PreMatchingWindowContextConfig());
            contexts.Add(new CollectibleContextConfig());
            contexts.Add(new ChooseCollectibleContextConfig());
            contexts.Add(new GachaContextConfig());

            // The context receives this view, the start callback and every configurator built
            // above, in list order.
            context = new ConfigurableMVCSContext(this, OnStartContext, contexts);
        }

        private void OnStartContext(ConfigurableMVCSContext context)
        {
            var startSignal = context.injectionBinder.GetInstance<RootStartSignal>();
            startSignal.Dispatch();
        }

        void Start() {
            InitializeAppsFlyer();
        }

        private void InitializeAppsFlyer() {
            AppsFlyerService.InitializeAppsFlyer();
        }

        void OnApplicationQuit()
        {
            // This property is set only here, so it marks that Unity's quit callback has run.
            ApplicationModel.AppIsTerminate = true;
        }
    }
}
