/*
 * Shows the current player's reward-point progress on the results screen as a counter and two
 * sliders, and claims the points once they reach 100. Init reads the points for a win or a loss
 * from the table config of the chosen level. It then draws the bar once and subscribes to the
 * player's RewardPoints value, so every later change redraws it. Each redraw reads the total,
 * works out the before and after fractions on a 0 to 100 scale, sets both sliders to the before
 * value, writes the texts and plays a tween sequence. Two seconds after each redraw, the points
 * are claimed if the total is 100 or more. OnDestroy removes the subscription and kills the
 * tweens.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services.Http.Responses;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Lobby.GameConfig;
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using strange.extensions.@event.api;
using Assets.Scripts.Billiards.App.Context;
using strange.extensions.@event.impl;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.ResultsScreen
{
    public class LevelBarController : StrangeBehaviour, IPlayerResults
    {
        [SerializeField]
        private Text RewardPointAddedText;
        [SerializeField]
        private Text RewardPointText;
        [SerializeField]
        private Slider SliderAfter;
        [SerializeField]
        private Slider SliderBefore;

        private long rewardPointsBefore;
        private long rewardPoints;
        private long rewardPointAdded;
        private float sliderBeforeValue;
        private float sliderAfterValue;

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public IPlayerService PlayerService { get; set; }

        [Inject]
        public ChooseLevelModel ChooseLevelModel { get; set; }

        [Inject]
        public SetBackButtonStateSignal SetBackButtonState { get; set; }

        [Inject]
        public ConfigModel ConfigModel { get; set; }

        /// <summary>
        /// The object is hidden first and shown again only for the current player, so the
        /// opponent's instance stays inactive and never subscribes. The points-added value is set
        /// before the first redraw, because the redraw uses it to work out the starting fill.
        /// </summary>
        public void Init(bool isCurrentPlayer, PlayerGameResultsModel resultsModel, string nickname)
        {
            gameObject.SetActive(false);
            if (isCurrentPlayer)
            {
                gameObject.SetActive(true);
                SetRewardPointAddedFromConfig(resultsModel.IsWinner);
                OnRewardPointsChanged();
                PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.RewardPoints.ValueChanged += OnRewardPointsChanged;
            }
        }

        private void SetRewardPointAddedFromConfig(bool isWinner )
        {
            // ChooseLevelModel.ActualLevel, cast to int, is used directly as the index into the
            // table config list.
            TableConfigData gameLevelSpec = ConfigModel.TableConfigs.TableConfigs[(int) ChooseLevelModel.ActualLevel];
            if (isWinner)
            {
                rewardPointAdded = gameLevelSpec.RewardPointWin;
            }
            else
            {
                rewardPointAdded = gameLevelSpec.RewardPointLost;
            }
        }

        /// <summary>
        /// The order matters: the total is read first, then the fractions are derived from it, then
        /// the sliders are reset and the texts and tweens use those values. The delayed claim runs
        /// after the 2 s tween sequence has had time to finish.
        /// </summary>
        protected void OnRewardPointsChanged()
        {
            SetRewardPointAfterChange();
            SetSliderValuesAfterRewardPointChange();
            SetDefaultSliderValue();
            UpdateTextsView();
            UpdateSliderView();
            DOVirtual.DelayedCall((float) 2.0f, () => { ClaimRewardPoints(); });
        }

        private void SetDefaultSliderValue()
        {
            SliderBefore.value = sliderBeforeValue;
            SliderAfter.value = sliderBeforeValue;
        }

        /// <summary>
        /// The claim only runs at 100 points or more, which matches the "/100" shown in the counter
        /// text.
        /// </summary>
        protected void ClaimRewardPoints()
        {
            if (rewardPoints >= 100)
            {       
                PlayerService.ClaimRewardPoints();
            }
        }

        private void SetRewardPointAfterChange()
        {
            this.rewardPoints = PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.RewardPoints.Value;
        }

        /// <summary>
        /// Example: a total of 130 with 40 just added gives a before value of 0.9 and an after
        /// value of 1.3. A total of 25 with 40 added gives -0.15, which is clamped to 0.
        /// </summary>
        private void SetSliderValuesAfterRewardPointChange()
        {
            sliderBeforeValue = (rewardPoints - rewardPointAdded)/100f;

            if (sliderBeforeValue < 0)
            {
                sliderBeforeValue = 0;
            }

            sliderAfterValue = rewardPoints/100f;
        }

        /// <summary>
        /// Example: a total of 25 after a gain of 40 shows "+ 25", so the gain shown is never
        /// larger than the total. A total of 130 shows "+ 40" and "130/100". A total of 0 shows a
        /// blank.
        /// </summary>
        protected void UpdateTextsView()
        {
            if(rewardPoints == 0)
            {
                RewardPointAddedText.text = " " ;
            } else
                if (rewardPoints < rewardPointAdded)
                {
                    RewardPointAddedText.text = "+ " + rewardPoints;
                }
                else
                {
                    RewardPointAddedText.text = "+ " + rewardPointAdded;
                }

            RewardPointText.text = rewardPoints + "/" + 100;
        }

        /// <summary>
        /// The two 0.6 s tweens run one after the other, and each target is capped at 1. Both
        /// sliders have just been set to the before value, so SliderBefore moves only when that
        /// value was above 1. Otherwise the first step acts as a pause before SliderAfter fills up
        /// to the new total.
        /// </summary>
        protected void UpdateSliderView()
        {
            var sequence = DOTween.Sequence();

            sequence.Append(
                DOTween.To(() => SliderBefore.value, (x) => SliderBefore.value = x,
                    sliderBeforeValue > 1f ? 1 : sliderBeforeValue, 0.6f).SetTarget(SliderBefore)
                );

            sequence.Append(
                DOTween.To(() => SliderAfter.value, (x) => SliderAfter.value = x,
                    sliderAfterValue > 1f ? 1 : sliderAfterValue, 0.6f).SetTarget(SliderAfter)
                );
            // The whole sequence takes this component as its target, so the DOKill call in
            // OnDestroy can stop it.
            sequence.SetTarget(this);

            sequence.Play();
        }

        /// <summary>
        /// The handler is removed before the tweens are killed, so a RewardPoints change that
        /// arrives after destruction cannot start a new redraw on this destroyed object.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.RewardPoints.ValueChanged -= OnRewardPointsChanged;
            this.DOKill();
        }
    }
}
