/*
 * Slides a scene's world-space objects and UI rectangles sideways by one full view width to
 * animate a scene change. Awake turns the serialized start side into a sign: -1 for LEFT and +1
 * otherwise. AnimationIn offsets all content by one width on that side and tweens it back, while
 * AnimationOut tweens content out to one width. Each completion callback runs from a DOTween
 * delayed call targeted at this component, so DOTween.Kill(this) in OnDestroy cancels the
 * callbacks still pending. Cameras are switched on when sliding in and switched off once the slide
 * out has finished.
 */
using System;
using UnityEngine;
using DG.Tweening;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.App.SceneAnimationManager
{

    /// <summary>
    /// Pairs a world-space object with the orthographic camera whose view width sets how far the
    /// object travels.
    /// </summary>
    [Serializable]
    class NonUiAnimatableContent
    {
        public GetContent content;
        public Camera camera;
    }

    /// <summary>
    /// Slides scene content in and out when switching between scenes
    /// </summary>
    public class AnimationBetweenScene : StrangeBehaviour, IAnimationBetweenScene
    {
        [SerializeField]
        NonUiAnimatableContent[] nonUIElements;
        
        [SerializeField]
        GetContent[] RectTransforms;
        
        [SerializeField]
        Camera[] Cameras;

        [SerializeField]
        AnimaionStartDirection StartAnimationFrom;

        /// <summary>
        /// Sign applied to every offset: -1 brings content in from the left and +1 from the right.
        /// </summary>
        float animationDirection;

        protected override void Awake()
        {
            base.Awake();
            switch (StartAnimationFrom)
            {
                case AnimaionStartDirection.LEFT:
                    animationDirection = -1;
                    break;
                case AnimaionStartDirection.RIGHT:
                // Any value other than LEFT, RIGHT included, slides from the right.
                default:
                    animationDirection = 1f;
                    break;
            }
        }

        protected override void OnDestroy()
        {
            // Kills the delayed completion calls targeted at this component, so no callback fires
            // after it is destroyed.
            DOTween.Kill(this);
            base.OnDestroy();
        }

        public void DisableCameras()
        {
            foreach (Camera cam in Cameras)
            {
                cam.enabled = false;
            }
        }

        private void MoveToStartPosition()
        {
            foreach (NonUiAnimatableContent elem in nonUIElements)
            {
                // View width in world units is orthographicSize * aspect * 2. With size 5 and
                // aspect 16/9 the object shifts 17.78 units, to the right when the direction is
                // +1.
                Vector3 startPos = elem.content.Content.transform.position + new Vector3(elem.camera.orthographicSize * elem.camera.aspect * 2f * animationDirection, 0, 0);
                elem.content.Content.transform.position = startPos;
            }
            foreach (GetContent elem in RectTransforms)
            {
                RectTransform rectTransform = elem.Content.GetComponent<RectTransform>();
                // UI content shifts by its own rect width, for example 1080 for a panel 1080 wide.
                var startPos = rectTransform.anchoredPosition + new Vector2(rectTransform.rect.width * animationDirection, 0);
                rectTransform.anchoredPosition = startPos;
            }
        }

        public virtual void AnimationIn(float AnimationTime, Action OnComplete)
        {
            // A zero-delay call with ignoreTimeScale true runs this work from DOTween's update
            // rather than inside the caller.
            DOVirtual.DelayedCall(0, () =>
                    {
                        // Content has to be offset before the end positions below are read. Each
                        // end position is the current x minus that same offset, so content that
                        // started at x tweens back to x.
                        MoveToStartPosition();
                        foreach (Camera cam in Cameras)
                        {
                            cam.enabled = true;
                        }
                        foreach (NonUiAnimatableContent elem in nonUIElements)
                        {
                            float endPos = elem.content.Content.transform.position.x - elem.camera.orthographicSize * elem.camera.aspect * 2f * animationDirection;
                            elem.content.Content.transform.DOMoveX(endPos, AnimationTime);
                        }
                        foreach (GetContent elem in RectTransforms)
                        {
                            RectTransform rectTransform = elem.Content.GetComponent<RectTransform>();
                            // Content without a RectTransform is skipped.
                            if(rectTransform)
                            {
                                float endPos = rectTransform.anchoredPosition.x - rectTransform.rect.width * animationDirection;
                                rectTransform.DOAnchorPosX(endPos, AnimationTime);
                            }
                        }

                        // Completion fires after AnimationTime from a separate delayed call, not
                        // from the tweens' own completion. Its target lets OnDestroy cancel it.
                        DOVirtual.DelayedCall(AnimationTime, () =>
                        {
                            OnComplete();
                        }).SetTarget(this);
                    }, true);
        }

        public virtual void AnimationOut(float AnimationTime, Action OnComplete)
        {
            DOVirtual.DelayedCall(0, () =>
            {
                foreach (NonUiAnimatableContent elem in nonUIElements)
                {
                    if (elem.content.Content != null)
                    {
                        Transform t = elem.content.Content.GetComponent<Transform>();
                        // World content is tweened to an absolute x of one view width, not by an
                        // offset from its current position.
                        t.DOMoveX(elem.camera.orthographicSize * elem.camera.aspect * 2f, AnimationTime);
                    }
                }
                foreach (GetContent elem in RectTransforms)
                {
                    if (elem.Content != null)
                    {
                        var rectTransform = elem.Content.GetComponent<RectTransform>();
                        // UI content goes to an anchored x of one rect width, on the side given by
                        // animationDirection.
                        rectTransform.DOAnchorPosX(rectTransform.rect.width * animationDirection, AnimationTime);
                    }
                }

                DOVirtual.DelayedCall(AnimationTime, () =>
                {
                    // Cameras are disabled only after the slide time has passed, so the outgoing
                    // scene stays visible while it moves.
                    foreach (Camera cam in Cameras)
                    {
                        cam.enabled = false;
                    }
                    OnComplete();
                }, true).SetTarget(this);
            }, true);
        }
    }
}
