/*
 * Awake stores the element's anchored position as the in position, and both moves are measured
 * from it. So AnimateOut lands on the same spot even when it is called mid-tween. Each move first
 * kills any tween targeted at this component, so a new call replaces a running one. OnDestroy
 * kills them too.
 */
using Assets.Scripts.Billiards.App.Components;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.Animations
{
    /// <summary>
    /// Slides a lobby element out by its own size in the set direction and back to where it
    /// started.
    /// </summary>
    public class InOutAnimation : MonoBehaviour, IInOutAnimation
    {
        [SerializeField]
        private AnimationDirection direction;

        private RectTransform rectTransform;
        private Vector2 inPosition;

        private void Awake()
        {
            rectTransform = GetComponent<RectTransform>();
            inPosition = rectTransform.anchoredPosition;
        }

        private void OnDestroy()
        {
            DOTween.Kill(this);
        }

        public void AnimateIn(float duration)
        {
            Move(inPosition, duration);
        }

        public void AnimateOut(float duration)
        {
            // The offset is the rect's sizeDelta: for a 200×80 element, LEFT goes to inPosition −
            // (200, 0) and UP to inPosition + (0, 80).
            var size = rectTransform.sizeDelta;
            switch (direction)
            {
                case AnimationDirection.LEFT:
                    Move(inPosition - new Vector2(size.x, 0f), duration);
                    break;
                case AnimationDirection.RIGHT:
                    Move(inPosition + new Vector2(size.x, 0f), duration);
                    break;
                case AnimationDirection.UP:
                    Move(inPosition + new Vector2(0f, size.y), duration);
                    break;
                // Any direction other than the three above slides down.
                default:
                    Move(inPosition - new Vector2(0f, size.y), duration);
                    break;
            }
        }

        private void Move(Vector2 position, float duration)
        {
            DOTween.Kill(this);
            rectTransform.DOAnchorPos(position, duration).SetTarget(this);
        }
    }
}
