/*
 * Dims an object's tint to a target alpha and schedules a return to full opacity, but finishes at
 * once, so later steps run during the dip.
 */
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Tutorial.Actions
{
    public class FadeOutToValueForTimeAction : ATutorialAction
    {
        private HierarchyTinter objectHierarchyTinter;
        private float alpha;
        private float time;
        private float fadeTimePercentage = 0.2f;

        public FadeOutToValueForTimeAction(GameObject gameObject, float targetAlpha, float fadeTime)
        {
            objectHierarchyTinter = gameObject.GetComponent<HierarchyTinter>();
            alpha = targetAlpha;
            time = fadeTime;
        }

        public override void Perform()
        {
            // Each fade lasts 20% of the total time; for example, a time of 5 gives a 1 s fade
            // down, a return fade that starts at 4 s, and full opacity again at 5 s.
            float fadeTime = time * fadeTimePercentage;
            FadeTo(alpha, fadeTime);
            DOVirtual.DelayedCall(time - fadeTime, () => FadeTo(1, fadeTime));
            Finished(this);
        }

        private void FadeTo(float alpha, float time)
        {
            // Tweens toward white with the given alpha, so any RGB tint already on the object is
            // replaced by white.
            TweenerCore<Color, Color, ColorOptions> aux = DOTween.To(
                () => objectHierarchyTinter.RawTint,
                (Color x) => objectHierarchyTinter.RawTint = x,
                new Color(1, 1, 1, alpha),
                time).SetEase(Ease.InOutSine);
        }
    }
}
