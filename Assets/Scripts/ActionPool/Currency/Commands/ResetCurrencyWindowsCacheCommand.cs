/*
 * Clears the cached windows of NotEnoughCurrencyWindowManager and then OfferCurrencyWindowManager,
 * one after the other. OnCurrencyConvertResultCommand dispatches ResetCachedCurrencyWindowsSignal
 * after each result.
 */
using Assets.Scripts.ActionPool.Currency.Models;
using Assets.Scripts.ActionPool.Currency.Signals;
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
    public class ResetCurrencyWindowsCacheCommand : Command
    {
        [Inject]
        public NotEnoughCurrencyWindowManager NotEnoughCurrencyWindowManager { set; get; }
        [Inject]
        public OfferCurrencyWindowManager OfferCurrencyWindowManager { set; get; }

        public override void Execute()
        {
            NotEnoughCurrencyWindowManager.ResetCachedWindows();
            OfferCurrencyWindowManager.ResetCachedWindows();
        }
    }
}
