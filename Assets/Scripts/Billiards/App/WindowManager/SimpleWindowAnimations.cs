/*
 * Slides a window's content RectTransform in from, and back out to, one screen side using DOTween.
 * AnimationIn first moves the content off screen, then tweens its anchoredPosition to the origin
 * at the fast animation speed. A separate delayed call of the same length notifies
 * IAfterWindowAnimationIn children. AnimationOut notifies IAfterWindowAnimationOut children at
 * once and then tweens the content back off screen. Deactivate jumps straight to the off-screen
 * spot without a tween. The slide tweens use this component as their target, which lets OnDestroy
 * kill them by target.
 */
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.App.WindowManager
{
    using Common.Helpers;
    using DG.Tweening;
    using UnityEngine;

    public class SimpleWindowAnimations : StrangeBehaviour, IWindowAnimationIn, IWindowAnimationOut, Assets.Scripts.Billiards.App.WindowManager.Controllers.IWindowDeactive, IForceInject
    {
        /* Inspector Settings */

        [SerializeField]
        private GetContent Content;

        [SerializeField]
        private Side Side;

        /* WindowBehavior Callbacks */

        protected override void OnDestroy()
        {
            // Passing true completes the tweens targeted at this component before killing them, so
            // the content lands at the slide's end position.
            DOTween.Kill(this, true);
            base.OnDestroy();
        }

        /* IWindowAnimationIn Implementation */

        public Tweener AnimationIn()
        {
            var window = Content.Content.GetComponent<RectTransform>();
            // Placing the content off screen first makes every slide start from Side, wherever the
            // content was left before.
            window.anchoredPosition = AnimationWindowFromSide(window);

            // The delay equals the slide duration, so the after-in listeners run when the content
            // reaches the origin.
            DOVirtual.DelayedCall(WindowAnimationModel.AnimationSpeed.Fast, OnAnimationInEnd);

            return DOTween.To(() => { return window.anchoredPosition; },
                              (x) => { window.anchoredPosition = x; },
                              new Vector2(0f, 0f),
                              WindowAnimationModel.AnimationSpeed.Fast)
                          .SetTarget(this);
        }

        private void OnAnimationInEnd()
        {
            var scripts = Content.GetComponentsInChildren<IAfterWindowAnimationIn>();

            foreach (var script in scripts)
            {
                script.AfterAnimationIn();
            }
        }

        /* IWindowAnimationOut Implementation */

        public Tweener AnimationOut()
        {
            var window = Content.Content.GetComponent<RectTransform>();

            // The listeners run before the slide starts, while the content is still on screen.
            OnAnimationOutEnd();

            return DOTween.To(() => { return window.anchoredPosition; },
                              (x) => { window.anchoredPosition = x; },
                              AnimationWindowFromSide(window),
                              WindowAnimationModel.AnimationSpeed.Fast)
                          .SetTarget(this);
        }

        private void OnAnimationOutEnd()
        {
            var scripts = Content.GetComponentsInChildren<IAfterWindowAnimationOut>();

            foreach (var script in scripts)
            {
                script.AfterAnimationOut();
            }
        }

        /// <summary>
        /// The offset is the window's own size plus the full screen size along one axis. For
        /// example, LEFT with an 800-wide rect on a 1920-wide screen gives (-2720, 0). Any unlisted
        /// side gives (0, 0), so the content does not move.
        /// </summary>
        private Vector2 AnimationWindowFromSide(RectTransform window)
        {
            switch (Side)
            {
                case Side.LEFT:
                    return new Vector2(-window.rect.size.x - Screen.width, 0);
                case Side.TOP:
                    // Positive y points up in anchoredPosition, so TOP places the content above
                    // the screen and BOTTOM below it.
                    return new Vector2(0, window.rect.size.y + Screen.height);
                case Side.RIGHT:
                    return new Vector2(window.rect.size.x + Screen.width, 0);
                case Side.BOTTOM:
                    return new Vector2(0, -window.rect.size.y - Screen.height);
                default:
                    return new Vector2(0f, 0f);
            }
        }

        public void Deactivate()
        {
            // Hides the content without animation at the same spot AnimationIn starts from, and
            // still runs the after-out listeners.
            var window = Content.Content.GetComponent<RectTransform>();
            window.anchoredPosition = AnimationWindowFromSide(window);
            OnAnimationOutEnd();
        }
    }
}
