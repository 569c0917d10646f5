/*
 * Handles a currency conversion result by forwarding the raw Response string through
 * OnLoadPlayerInfoSignal to refresh player info, then signalling that the cached currency windows
 * be reset. ChooseCollectibleCurrencyTabBackground also listens to OnLoadPlayerInfoSignal and
 * starts flashing when this string reports missing funds. The reset is dispatched only after the
 * player info dispatch.
 */
using Assets.Scripts.ActionPool.Currency.Models;
using Assets.Scripts.ActionPool.Currency.Signals;
using Assets.Scripts.ActionPool.Player;
using Assets.Scripts.ActionPool.Currency.CurrencyWindow;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Services.PlayerPrefsService;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Common.Models;
using Generated.Code;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.ActionPool.Currency.Commands
{
    public class OnCurrencyConvertResultCommand : Command
    {
        [Inject]
        public string Response { set; get; }

        [Inject]
        public OnLoadPlayerInfoSignal OnLoadPlayerInfoSignal { set; get; }

        [Inject]
        public CloseAllWindowsSignal CloseAllWindowsSignal { set; get; }

        [Inject]
        public ResetCachedCurrencyWindowsSignal ResetCachedCurrencyWindowsSignal { set; get; }

        public override void Execute()
        {
            OnLoadPlayerInfoSignal.Dispatch(Response);
            ResetCachedCurrencyWindowsSignal.Dispatch();
        }
    }
}
