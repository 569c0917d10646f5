/*
 * Sends currency conversion, free-claim and ad-reward requests to the server as JSON under the
 * single message type convert_currency. Once InitHandlers has run, replies of that type go to
 * OnCurrencyConvertResultSignal. currencyIDs maps each supported CurrencyType to the server's
 * currency name. The three senders share the same to side and differ only in the from side: a real
 * currency with an amount, the word claim, or the word ads.
 */
using System.Collections.Generic;
using Assets.Scripts.ActionPool.Currency.Signals;
using Assets.Scripts.ActionPool.Currency.CurrencyWindow;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Services.PlayerPrefsService;
using Assets.Scripts.Billiards.App.Signals;
using Generated.Code;
using strange.extensions.signal.impl;

namespace Assets.Scripts.ActionPool.Currency
{
    public class CurrencyService : IGamestateServiceHandler
    {
        [Inject]
        public IMessageHandler messageHandler { set; get; }

        [Inject]
        public OnCurrencyConvertResultSignal OnCurrencyConvertResultSignal { set; get; }

        [Inject]
        public OnLoadPlayerInfoSignal OnLoadPlayerInfoSignal { set; get; }

        /// <summary>
        /// Only COINS, HEARTS and CRYSTALS are mapped; any other CurrencyType throws
        /// KeyNotFoundException in the senders.
        /// </summary>
        public Dictionary<CurrencyType, string> currencyIDs;

        public CurrencyService()
        {
            Dictionary<CurrencyType, string> _currencyIDs = new Dictionary<CurrencyType, string>();
            _currencyIDs.Add(CurrencyType.COINS, "coins");
            _currencyIDs.Add(CurrencyType.HEARTS, "hearts");
            _currencyIDs.Add(CurrencyType.CRYSTALS, "gift_points");
            currencyIDs = _currencyIDs;
        }

        public void InitHandlers(GamestateService gamestateService)
        {
            messageHandler.AddMessageHandler("convert_currency", OnCurrencyConvertResultSignal);
        }

        /// <summary>
        /// For example, ConvertCurrency(COINS, 100, CRYSTALS, 5) sends
        /// {"from":{"currency":"coins","value":100},"to":{"currency":"gift_points","value":5}}.
        /// </summary>
        public void ConvertCurrency(CurrencyType fromCurrency, int fromAmount, CurrencyType toCurrency, int toAmount)
        {
            var fromObj = new JSON();
            fromObj.AddField("currency", currencyIDs[fromCurrency]);
            fromObj.AddField("value", fromAmount);

            var toObj = new JSON();
            toObj.AddField("currency", currencyIDs[toCurrency]);
            toObj.AddField("value", toAmount);

            var obj = new JSON();
            obj.AddField("from", fromObj);
            obj.AddField("to", toObj);

            messageHandler.SendMessage("convert_currency", obj.Print(false));
        }

        /// <summary>
        /// The from side carries only the currency name claim and no value; the granted amount is
        /// given on the to side.
        /// </summary>
        public void ClaimFreeCurrency(CurrencyType claimCurrency, int amount)
        {
            var fromObj = new JSON();
            fromObj.AddField("currency", "claim");

            var toObj = new JSON();
            toObj.AddField("currency", currencyIDs[claimCurrency]);
            toObj.AddField("value", amount);

            var obj = new JSON();
            obj.AddField("from", fromObj);
            obj.AddField("to", toObj);

            messageHandler.SendMessage("convert_currency", obj.Print(false));
        }

        /// <summary>
        /// Has the same shape as a claim, with ads as the from currency.
        /// </summary>
        public void GetCurrencyForAd(CurrencyType claimCurrency, int amount)
        {
            var fromObj = new JSON();
            fromObj.AddField("currency", "ads");

            var toObj = new JSON();
            toObj.AddField("currency", currencyIDs[claimCurrency]);
            toObj.AddField("value", amount);

            var obj = new JSON();
            obj.AddField("from", fromObj);
            obj.AddField("to", toObj);

            messageHandler.SendMessage("convert_currency", obj.Print(false));
        }
    }
}
