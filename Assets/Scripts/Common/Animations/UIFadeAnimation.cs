/*
 * Fades a CanvasGroup with DOTween. Awake makes it fully transparent, AnimationIn tweens alpha to
 * 1 and AnimationOut tweens it to 0. Each one kills running tweens first, so a new fade never
 * competes with an older one.
 */
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Common.Animations
{
    [RequireComponent(typeof (CanvasGroup))]
    public class UIFadeAnimation : MonoBehaviour, IAnimation
    {
        private CanvasGroup View;

        public void Awake()
        {
            View = GetComponent<CanvasGroup>();
            View.alpha = 0f;
        }

        public Tweener AnimationIn(float duration = .3f)
        {
            View.DOKill();
            return View.DOFade(1f, duration);
        }

        public Tweener AnimationOut(float duration = .3f)
        {
            View.DOKill();
            return View.DOFade(0f, duration);
        }

        private void OnDestroy()
        {
            // Stops tweens so none keep writing to a destroyed group.
            View.DOKill();
        }
    }
}
