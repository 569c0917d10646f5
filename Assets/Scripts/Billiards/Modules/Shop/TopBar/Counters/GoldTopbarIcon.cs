/*
 * Gold top-bar icon that hands GoldBonusAnimationSignal to the base class, so each dispatch of
 * that signal spawns bonus items that fly toward this icon.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using strange.extensions.signal.impl;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets.Scripts.Billiards.Modules.Shop.TopBar.Counters
{
    public class GoldTopbarIcon : CounterAnimationIcon
    {
        [Inject]
        public GoldBonusAnimationSignal GoldBonusAnimationSignal { get; set; }

        protected override Signal<BonusAnimationSignalVO> StartCounterBonusAnimationSignal
        {
            get { return GoldBonusAnimationSignal; }
        }
    }
}
