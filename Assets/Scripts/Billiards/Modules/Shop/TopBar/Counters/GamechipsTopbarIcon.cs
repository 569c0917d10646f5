/*
 * Gamechips top-bar icon that supplies GamechipsBonusAnimationSignal to the base class, so each
 * dispatch of that signal spawns bonus items that fly toward this icon.
 */
using Assets.Scripts.Billiards.App.Signals;
using strange.extensions.signal.impl;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets.Scripts.Billiards.Modules.Shop.TopBar.Counters
{
    public class GamechipsTopbarIcon : CounterAnimationIcon
    {
        [Inject]
        public GamechipsBonusAnimationSignal GamechipsBonusAnimationSignal { get; set; }

        protected override Signal<BonusAnimationSignalVO> StartCounterBonusAnimationSignal
        {
            get { return GamechipsBonusAnimationSignal; }
        }
    }
}
