/*
 * Fades this object's Image to transparent white over one second when HidePreloaderImageSignal
 * fires. It starts listening in Start, and on destroy it kills any running fade and removes the
 * listener.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Preloader
{
    public class PreloaderBackgroundImage : StrangeBehaviour
    {
        private Image image;

        [Inject]
        [UsedImplicitly]
        public HidePreloaderImageSignal HidePreloader { get; set; }

        protected override void Start()
        {
            base.Start();
            HidePreloader.AddListener(Hide);
            image = GetComponent<Image>();
        }

        private void Hide()
        {
            // The target colour is white at zero alpha, so RGB tint moves toward white while the
            // image fades.
            image.DOColor(new Color(1f, 1f, 1f, 0f), 1f);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Kills tweens targeting the image so a running fade stops with the object.
            DOTween.Kill(image);

            HidePreloader.RemoveListener(Hide);
        }
    }
}
