/*
 * Sends bonus requests to the game state server and routes its replies to signals. InitHandlers
 * must run first. It keeps the GamestateService as the message handler and maps the reply messages
 * for coins, warmup and retention to their injected signals. Each request method sends one named
 * message with an empty payload.
 */
using System;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Signals;

namespace Assets.Scripts.Billiards.App.Services
{
    public class BonusService : IGamestateServiceHandler
    {
        IMessageHandler messageHandler { get; set; }
        [Inject]
        public BonusCoinsClaimResponseSignal BonusCoinsClaimedSignal { get; set; }
        [Inject]
        public WarmupBonusCollectedSignal WarmupBonusCollectedSignal { get; set; }
        [Inject]
        public GetRetentionBonusSignal GetRetentionBonusSignal { get; set; }

        public BonusService() {
        }

        /// <summary>
        /// Until this runs, messageHandler is null and every send method throws.
        /// </summary>
        public void InitHandlers(GamestateService gamestateService)
        {
            messageHandler = gamestateService;
            // A reply reaches a signal only when its message name matches one registered here
            // exactly.
            messageHandler.AddMessageHandler("collect_coins_bounus", BonusCoinsClaimedSignal);
            messageHandler.AddMessageHandler("collect_warmup_bonus", WarmupBonusCollectedSignal);
            messageHandler.AddMessageHandler("get_retention_bonus", GetRetentionBonusSignal);
        }

        public void ClaimCoins()
        {
            messageHandler.SendMessage("collect_coins_bounus", String.Empty);
        }

        public void ClaimWarmupBonus()
        {
            messageHandler.SendMessage("collect_warmup_bonus", String.Empty);
        }

        public void GetRetentionBonus()
        {
            messageHandler.SendMessage("get_retention_bonus", String.Empty);
        }

        public void ClaimRetentionBonus()
        {
            messageHandler.SendMessage("claim_retention_bonus", String.Empty);
        }
    }
}
