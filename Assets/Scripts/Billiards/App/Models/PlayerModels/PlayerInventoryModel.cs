/*
 * Holds the player's currency, scratch-card count and table items as notifiable values and
 * rebroadcasts changes as signals. The constructor creates the values and injection supplies the
 * signals. Init runs after injection and subscribes handlers, so each later change to gamechips,
 * gold or scratch cards dispatches the matching signal with the new value. Changes made before
 * Init raise no signal.
 */
using System.Collections.Generic;
using Billiards.ActionPool.Models.PlayerModels;
using Common.Helpers;
using Assets.Scripts.ActionPool.Collectible;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.App.Models.PlayerModels
{
    public class PlayerInventoryModel
    {
        public InGameCurrency InGameCurrency;
        public NotifiableValue<long> ScratchCards { get; set; }
        /// <summary>
        /// Starts as an empty list; no signal is tied to changes of this value.
        /// </summary>
        public NotifiableValue<List<CollectibleItemConfigModel>> TableItems { get; set; }
    

        public PlayerInventoryModel()
        {
            InGameCurrency = new InGameCurrency();
            ScratchCards = new NotifiableValue<long>(0);
            TableItems = new NotifiableValue<List<CollectibleItemConfigModel>>(new List<CollectibleItemConfigModel>());
        }

        [Inject]
        public GamechipsCountChangedSignal GamechipsCountChanged { get; set; }
        
        [Inject]
        public GoldCountChangedSignal GoldCountChanged { get; set; }
        
        [Inject]
        public ScratchCardsCountChangedSignal ScratchCardsCountChanged { get; set; }
    
        [PostConstruct]
        public void Init()
        {
            // Subscribing here rather than in the constructor means the handlers only exist once
            // the signals they dispatch have been injected.
            InGameCurrency.Gamechips.ValueChanged += OnGamechipsChanged;
            InGameCurrency.Gold.ValueChanged += OnGoldChanged;
            ScratchCards.ValueChanged += OnScratchCardsChanged;
        }

        private void OnGamechipsChanged()
        {
            GamechipsCountChanged.Dispatch(InGameCurrency.Gamechips.Value);
        }

        private void OnGoldChanged()
        {
            GoldCountChanged.Dispatch(InGameCurrency.Gold.Value);
        }
        
        private void OnScratchCardsChanged()
        {
            ScratchCardsCountChanged.Dispatch(ScratchCards.Value);
        }
    }
}
