/*
 * Slides a RectTransform horizontally in and out. Awake stores the laid-out position as the shown
 * one and a position one width away as the hidden one. Start moves the view to the hidden
 * position, and AnimationIn and AnimationOut tween between the two.
 */
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Common.Animations
{
    public class UILeftRightAnimation : MonoBehaviour, IAnimation
    {
        [SerializeField]
        private RectTransform View;

        [SerializeField]
        private bool AnimationFromLeft;

        private Vector2 AnimationInPos;

        private Vector2 AnimationOutPos;

        public void Awake()
        {
            AnimationInPos = View.anchoredPosition;
            // Example: width 200 with AnimationFromLeft true gives hidden x equal to shown x plus
            // 200; with false it is shown x minus 200.
            AnimationOutPos = View.anchoredPosition + new Vector2(AnimationFromLeft ? View.sizeDelta.x : -View.sizeDelta.x, 0);
        }

        void Start()
        {
            // Done in Start, after Awake has already read the laid-out position.
            View.anchoredPosition = AnimationOutPos;
        }

        public Tweener AnimationIn(float duration = .3f)
        {
            return View.DOAnchorPos(AnimationInPos, duration);
        }

        public Tweener AnimationOut(float duration = .3f)
        {
            return View.DOAnchorPos(AnimationOutPos, duration);
        }
    }
}
