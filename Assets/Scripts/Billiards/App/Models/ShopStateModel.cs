/*
 * Tracks which shop screen is current as a history stack created with LOBBY. SelectShop pushes a
 * shop and announces it through the signal. GoBack pops and announces whatever is then on top.
 * SetShopState pushes without announcing, and GetShopState reads the top.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.StateMachine;
using Assets.Scripts.Billiards.Modules.Shop;

namespace Assets.Scripts.Billiards.App.Models
{
    public class ShopStateModel
    {
        [Inject]
        public ShopStateChangedSignal shopStateChangedSignal { get; set; }

        private FixedBottomStack<ShopType> shopsStack = new FixedBottomStack<ShopType>(ShopType.LOBBY);
        
        public void SetShopState(ShopType shop)
        {
            shopsStack.Push(shop);
        }
        
        public ShopType GetShopState()
        {
            return shopsStack.Peek();
        }

        /// <summary>
        /// Unlike SetShopState, this also dispatches the change so listeners switch screens.
        /// </summary>
        public void SelectShop(ShopType shop)
        {
            shopsStack.Push(shop);
            shopStateChangedSignal.Dispatch(shop);
        }
        
        public void GoBack()
        {
            // The announced shop is the one below the popped entry, which is the previous screen
            // in the history.
            shopsStack.Pop();
            ShopType shop = shopsStack.Peek();
            
            shopStateChangedSignal.Dispatch(shop);
        }
        
        public void ClearShopHistory()
        {
            shopsStack.Clear();
        }
    }
}
