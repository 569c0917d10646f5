/*
 * A left or right start direction for scene animations, and a contract for timed in and out
 * animations that take a duration and a completion callback.
 */
using System;

namespace Assets.Scripts.Billiards.App.SceneAnimationManager
{
    public enum AnimaionStartDirection
    {
        LEFT,
        RIGHT
    }

    public interface IAnimationBetweenScene
    {
        void AnimationIn(float AnimationTime, Action OnComplete);
        void AnimationOut(float AnimationTime, Action OnComplete);
    }
}
