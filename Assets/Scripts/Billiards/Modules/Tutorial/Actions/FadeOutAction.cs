/*
 * Waits 0.5 s, reactivates the overlay, fades it to opaque black over another 0.5 s and then
 * finishes, so the step takes about 1 s.
 */
using DG.Tweening;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Tutorial.Actions
{
    public class FadeOutAction : ATutorialAction
    {
        private Image overlay;

        public FadeOutAction(Image fadeOverlay)
        {
            overlay = fadeOverlay;
        }

        public override void Perform()
        {
            DOVirtual.DelayedCall(0.5f, FadeOut);
        }

        private void FadeOut()
        {
            // Activation must come before the tween because FadeInAction leaves the overlay
            // inactive.
            overlay.gameObject.SetActive(true);
            Tweener aux = overlay.DOColor(new UnityEngine.Color(0, 0, 0, 1), 0.5f).OnComplete(() =>
            {
                Finished(this);
            });
        }
    }
}
