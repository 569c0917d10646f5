/*
 * Builds and shows the currency purchase window. The prefab is loaded from Resources, instantiated
 * with injection and registered with CurrencyWindowsManager. It is then filled with the info that
 * manager picks for CurrencyToPurchase. The window is displayed only after every other window has
 * been closed.
 */
using Assets.Scripts.ActionPool.Currency.CurrencyWindow;
using Assets.Scripts.Billiards.App.Context;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Services.PlayerPrefsService;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;
using Generated.Code;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.ActionPool.Currency.Commands
{
    public class OpenCurrencyWindowCommand : Command
    {
        [Inject]
        public CurrencyWindowsManager CurrencyWindowsManager { set; get; }

        [Inject]
        public IInjector Injector { set; get; }

        [Inject]
        public ShowWindowSignal ShowWindowSignal { set; get; }

        [Inject]
        public CloseAllWindowsSignal CloseAllWindowsSignal { set; get; }

        [Inject]
        public CurrencyType CurrencyToPurchase { set; get; }

        public override void Execute()
        {
            var prefab = (GameObject)Resources.Load("Prefabs/ActionPool/Currency/CurrencyWindow");
            GameObject go = GameObjectHelper.InstantiateWithSubPrefabs(prefab, Injector);

            CurrencyWindowsManager.InitWindow(go);

            var VO = new WindowContentVO(go, false, Window.OTHER);
            var WindowInfo = CurrencyWindowsManager.GetWindowInfoToDisplay(CurrencyToPurchase);
            // The prefab needs an IInfoReceiver<CurrencyWindowInfo> somewhere in its hierarchy;
            // without one, this call throws.
            go.GetComponentInChildren<IInfoReceiver<CurrencyWindowInfo>>().LoadInfo(WindowInfo);

            CloseAllWindowsSignal.Dispatch();
            ShowWindowSignal.Dispatch(VO);
        }
    }
}
