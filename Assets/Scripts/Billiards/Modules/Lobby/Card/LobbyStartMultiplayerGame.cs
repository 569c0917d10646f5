/*
 * Attaches a play handler to a spawned lobby button. It gates the start of a multiplayer match on
 * the player's currency, and it does this only while the app is in the main lobby. On a click,
 * hearts are checked against the chosen table's cost and game chips against a fixed floor of 100.
 * A shortage opens the not-enough-currency window for hearts or coins; otherwise the pre-matching
 * window signal is dispatched.
 */
using Assets.Scripts.ActionPool.Currency;
using Assets.Scripts.ActionPool.Currency.CurrencyWindow;
using Assets.Scripts.ActionPool.Currency.Signals;
using Assets.Scripts.ActionPool.PreMatching.Signals;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services.VirtualPayment;
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using Assets.Scripts.Common.Helpers;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.Card
{
    class LobbyStartMultiplayerGame : StrangeBehaviour, IInitializer
    {
        #region Dependencies

        [Inject]
        public AppStateModel AppStateModel
        {
            get;
            set;
        }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel
        {
            get;
            set;
        }

        [Inject]
        public IInjector Injector
        {
            get;
            set;
        }

        [Inject]
        public IVirtualPaymentService PaymentService { get; set; }

        [Inject]
        public ConfigModel ConfigModel
        {
            get;
            set;
        }

        [Inject]
        public OpenCurrencyWindowSignal OpenNotEnoughCurrencyWindowSignal { get; set; }

        [Inject]
        public NotEnoughCurrencyWindowManager NotEnoughCurrencyWindowManager { get; set; }

        [Inject]
        public OpenPreMatchingWindowSignal OpenPreMatchingWindowSignal
        {
            get;
            set;
        }

        [Inject]
        public ChooseLevelModel ChooseLevelModel
        {
            get;
            set;
        }

        #endregion


        #region IInitializer
        public int InitializeOrder
        {
            get
            {
                // Returns 1, higher than the 0 used by the other initializers in this folder.
                return 1;
            }
        }

        public void Initialize(GameObject spawnedObject)
        {
            LobbyButton playButton = spawnedObject.GetComponent<LobbyButton>();

            IVirtualPaymentService paymentService = PaymentService;

            playButton.OnClickAction += () =>
            {
                // In any other app state a click does nothing here.
                if(AppStateModel.FSM.CurrentState== AppStates.MAIN_LOBBY)
                {
                    // The table config is found by the integer value of ActualLevel, so the
                    // TableConfigs list must hold an entry at that index. Hearts equal to the cost
                    // are enough: for example, with a cost of 3, a player with 3 hearts passes.
                    if (PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Hearts.Value >= ConfigModel.TableConfigs.TableConfigs[(int)ChooseLevelModel.ActualLevel].Cost)
                    {
                        // The hearts check runs first, so a player short of both currencies sees
                        // the hearts window. For example, 5 hearts against a cost of 3 with 50
                        // chips opens the coins window.
                        if (PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Gamechips < 100)
                        {
                            OpenNotEnoughCurrencyWindowSignal.Dispatch(CurrencyType.COINS, NotEnoughCurrencyWindowManager);
                        }
                        else
                        {
                            OpenPreMatchingWindowSignal.Dispatch();
                        }
                    }
                    else
                    {
                        OpenNotEnoughCurrencyWindowSignal.Dispatch(CurrencyType.HEARTS, NotEnoughCurrencyWindowManager);
                    }
                    
                }
                
                
            };
        }
        #endregion
    }

}
