/*
 * Animates the prize of the chosen table level. The prize is read once when injection finishes.
 * StartAnimation then runs a counter that climbs from zero to that prize alongside a pulsing scale
 * effect. Both tweens are tagged with this component so that OnDestroy can stop them together.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Lobby.GameConfig;
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby.Matching
{
    public class MatchingPrizeLabel : StrangeBehaviour
    {
        #region Injected Models

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public ConfigModel ConfigModel { get; set; }

        [Inject]
        public ChooseLevelModel ChooseLevelModel { get; set; }

        #endregion

        private int Prize;

        private Text Text;
        private RectTransform RectTransform;

        /// <summary>
        /// The Text and RectTransform are cached here, before injection, so that StartAnimation can
        /// reach them without further lookups.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            Text = GetComponent<Text>();
            RectTransform = GetComponent<RectTransform>();
        }

        [PostConstruct]
        public void Init()
        {
            // The prize is captured once and is not refreshed if the chosen level changes later.
            Prize = ConfigModel.TableConfigs.TableConfigs[(int)ChooseLevelModel.ActualLevel].RealPrize;
        }

        protected override void OnDestroy()
        {
            // This kills every tween whose target is this component, including both tweens from
            // StartAnimation.
            this.DOKill();

            base.OnDestroy();
        }

        public void StartAnimation()
        {
            int localValue = 0;
            // A local int is tweened from 0 to Prize over 1.6 s after a 0.5 s delay. On each
            // update the text is reformatted and the IAfterUpdateText hook runs again, so for a
            // prize of 1000 the label shows rising values that end at 1000.
            DOTween.To(() => localValue, x => localValue = x, Prize, 1.6f).OnUpdate(() => {
                Text.text = GamechipsHelpers.NumberWithFormat(localValue);
                IAfterUpdateText iAfterUpdateText = GetComponent<IAfterUpdateText>();
                if(iAfterUpdateText != null)
                    iAfterUpdateText.AfterUpdateText();

            }).SetDelay(0.5f).SetTarget(this);

            // The label scales toward 1.1 in 0.1 s steps for 18 yoyo loops, which comes to 1.8 s
            // of pulsing after the same 0.5 s delay. Because the loop count is even, the label
            // ends back at its starting scale. The completion tween then settles it at 1.
            RectTransform.DOScale(1.1f, 0.1f).SetLoops(18, LoopType.Yoyo).OnComplete(() =>
            {
                RectTransform.DOScale(1f, 0.1f);
            }).SetDelay(0.5f).SetTarget(this);
        }
    }
}
