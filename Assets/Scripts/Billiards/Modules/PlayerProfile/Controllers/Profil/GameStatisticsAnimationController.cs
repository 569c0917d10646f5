/*
 * Animates a game-statistics panel: on start, and each time its profile model changes, the listed
 * canvas groups fade out, the values are refreshed through GameStatisticsController, and the
 * groups fade back in. It also asks an optional comparison controller to refresh after each value
 * update. The Model field must be assigned before Start, because Start both reads it and
 * subscribes to it.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Comparision;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Profil
{
    public class GameStatisticsAnimationController : StrangeBehaviour
    {
        [SerializeField] private float AnimationTime = 0.5F;
        [SerializeField] private float AnimationDelayBetweenElements = 0.1F;
        [SerializeField] private GameStatisticsController GameStatisticsController;

        [SerializeField] private List<AnimationCanvasGroupController> CanvasGroupToAnimation;
        [SerializeField] private GameObject SwipeController;
        [SerializeField] private ComaprisionStatisticController ComaprisionStatisticController;
        public NotifiableValue<PlayerProfileModel> Model;

        /// <summary>
        /// UpdateView runs straight away with Model.Value, and UpdateValues reads that profile's
        /// statistics, so a profile must already be present at Start. Elements are then hidden
        /// instantly and faded in on the next tween update through a zero-length delayed call.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            UpdateView();

            Model.ValueChanged += OnModelChanged;

            AnimationOut(0);
            DOVirtual.DelayedCall(0, () =>
            {
                AnimationIn(AnimationTime);
            });
        }

        protected override void OnDestroy()
        {
            Model.ValueChanged -= OnModelChanged;

            base.OnDestroy();
        }

        private void OnModelChanged()
        {
            AnimateChangeValue(AnimationTime);
        }

        private void AnimationOut(float time)
        {
            for (int i = 0; i < CanvasGroupToAnimation.Count; i++)
            {
                var t = CanvasGroupToAnimation[i];
                t.AnimationOut(time);
            }
        }

        /// <summary>
        /// The per-element delay is used only for timed fades; a zero-time call shows everything at
        /// once with no delay. The slider animation runs inside the loop, so it is triggered once
        /// for every listed element.
        /// </summary>
        private void AnimationIn(float time)
        {
            for (int i = 0; i < CanvasGroupToAnimation.Count; i++)
            {
                var t = CanvasGroupToAnimation[i];
                var delay = time > 0 ?  AnimationDelayBetweenElements : 0;
                t.AnimationIn(time, delay);

                if (GameStatisticsController.SliderLevel)
                {
                    GameStatisticsController.SliderLevel.AnimateValue(time);
                }
            }
        }

        /// <summary>
        /// Ignores a change to null. Otherwise it fades out, then after the same duration refreshes
        /// the values while hidden and fades back in, so the numbers never visibly jump.
        /// </summary>
        private void AnimateChangeValue(float time)
        {
            if (Model.Value != null)
            {
                AnimationOut(time);

                DOVirtual.DelayedCall(time, () =>
                {
                    UpdateView();
                    AnimationIn(time);
                });
            }
        }

        private void UpdateView()
        {
            // Unity's overloaded null check is false once this component is destroyed, so a
            // delayed callback that fires after destruction does nothing.
            if (this != null)
            {
                GameStatisticsController.UpdateValues(Model.Value);

                if (ComaprisionStatisticController)
                {
                    ComaprisionStatisticController.UpdateModel();
                }
            }
        }
    }
}
