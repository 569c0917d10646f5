/*
 * Switches the collectible chooser between tabs, each backed by one ChooseCollectibleTabController
 * in Controllers. ActiveTab first stops the not-enough-currency flashing and deactivates every
 * tab. It then plays the click sound for user clicks only, records activeTab and announces the
 * switch through SwitchTabSignal. Only after that does it activate the chosen tab. When the object
 * leaves the pool, the currency tab is selected without sound.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using Generated.Code;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.ActionPool.ChooseCollectible
{
    public class ChooseCollectibleTabsController : StrangeBehaviour, IPoolableBehaviour
    {
        [SerializeField]
        private List<ChooseCollectibleTabController> Controllers;

        [Inject]
        public StopNotEnoughCurrencyAnimationSignal StopNotEnoughCurrencyAnimationSignal { set; get; }

        public ChooseCollectibleTab activeTab;

        [Inject]
        public PlayButtonClickSoundSignal PlayButtonClickSoundSignal { set; get; }

        [Inject]
        public SwitchTabSignal SwitchTabSignal { get; set; }

        public void StartAfterPool()
        {
            DOVirtual.DelayedCall(0, () =>
            {
                ActiveTab(ChooseCollectibleTab.CURRENCY, false);
            });
        }

        public void OnReturnToPool()
        {
        }

        /// <summary>
        /// Any int is cast without checking, and this overload always counts as a user click, so
        /// the sound plays.
        /// </summary>
        public void ActiveTab(int tab)
        {
            this.ActiveTab((ChooseCollectibleTab)tab, true);
        }

        public void ActiveTab(ChooseCollectibleTab tab, bool clickedByUser)
        {
            this.StopNotEnoughCurrencyAnimationSignal.Dispatch();
            foreach (var controller in Controllers)
            {
                controller.Deactive();
            }

            if (clickedByUser)
            {
                this.PlayButtonClickSoundSignal.Dispatch();
            }

            activeTab = tab;
            this.SwitchTabSignal.Dispatch(tab);
            // Controllers must be ordered to match the enum values; an index past the list end
            // throws after both signals have already gone out.
            Controllers[(int)tab].Active();
        }
    }
}
