/*
 * Rocks a hand graphic back and forth around its z axis without end, using DOTween. Start snaps it
 * to swipeAngleFrom, then each tween toward one end starts the reverse tween when it completes.
 * Duration is the angle span divided by speed, so both directions take the same time. Every tween
 * targets this component, so the Kill in OnDestroy stops the whole chain.
 */
using UnityEngine;
using DG.Tweening;

namespace Assets.Scripts.Billiards.Modules.Tutorial
{
    public class TutorialSwipingHand : MonoBehaviour
    {
        [SerializeField]
        private float swipeAngleFrom;

        [SerializeField]
        private float swipeAngleTo;

        [SerializeField]
        private float speed;

        private void Start()
        {
            SetAngle(swipeAngleFrom);
            SwipeBetween(swipeAngleFrom, swipeAngleTo);
        }

        private void SetAngle(float angle)
        {
            var rotation = transform.rotation.eulerAngles;
            // Writes angle as the Euler z angle, like the tween target in SwipeBetween.
            rotation.z = angle;
            transform.rotation = Quaternion.Euler(rotation);
        }

        private void SwipeBetween(float begin, float end)
        {
            // Keeps the current x and y Euler angles and changes only z.
            var endRotation = transform.rotation.eulerAngles;
            endRotation.z = end;

            var animationTime = GetAnimationTime(begin, end);
            var handSwipeTween = transform
                .DORotate(endRotation, animationTime)
                .SetTarget(this)
                .SetEase(Ease.InOutQuad);

            // Swapping begin and end on each completion makes the hand alternate with no loop
            // counter.
            handSwipeTween.OnComplete(() =>
            {
                SwipeBetween(end, begin);
            });
        }

        private float GetAnimationTime(float from, float to)
        {
            // Example: from 10 to 70 at speed 30 gives 2 seconds, and the same in reverse because
            // of Abs.
            return Mathf.Abs((to - from)/speed);
        }

        private void OnDestroy()
        {
            DOTween.Kill(this);
        }
    }
}
