/*
 * Back button for the shop top bar that receives the shop content switching and switched signals
 * by injection. Its construction, destruction, click and signal handler methods all have empty
 * bodies.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Shop.TopBar
{
    public class ShopBarBackButton : StrangeBehaviour
    {
        [Inject]
        public ShopContentSwitchingSignal ShopContentSwitchingSignal { get; set; }

        [Inject]
        public ShopContentSwitchedSignal ShopContentSwitchedSignal { get; set; }

        [PostConstruct]
        public void Init()
        {
        }

        protected override void OnDestroy()
        {
        }

        public void OnClick()
        {
        }

        private void OnShopSwitching()
        {
        }

        private void OnShopSwitched()
        {
        }
    }
}
