/*
 * Fades the overlay image to transparent black over 0.5 s, then deactivates it and finishes.
 */
using DG.Tweening;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Tutorial.Actions
{
    public class FadeInAction : ATutorialAction
    {
        private Image overlay;

        public FadeInAction(Image fadeOverlay)
        {
            overlay = fadeOverlay;
        }

        public override void Perform()
        {
            FadeIn();
        }

        private void FadeIn()
        {
            // The target color also sets the overlay's RGB to black, not only its alpha.
            Tweener aux = overlay.DOColor(new UnityEngine.Color(0, 0, 0, 0), 0.5f).OnComplete(OnComplete);
        }

        private void OnComplete()
        {
            overlay.gameObject.SetActive(false);
            Finished(this);
        }
    }
}
