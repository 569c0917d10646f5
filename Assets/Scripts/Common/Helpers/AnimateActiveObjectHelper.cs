/*
 * Shows and hides a GameObject with a 0.3 second CanvasGroup fade; the object must carry a
 * CanvasGroup.
 */
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Common.Helpers
{
    public class AnimateActiveObjectHelper
    {
        public static void AnimationIn(GameObject obj)
        {
            if (!obj.activeInHierarchy)
            {
                obj.SetActive(true);

                CanvasGroup cg = obj.GetComponent<CanvasGroup>();
                cg.alpha = 1f;

                // From() runs the tween from 0 up to the 1 just set, which is a fade-in. It is
                // skipped when the object is already active in the hierarchy.
                cg.DOFade(0f, .3f).From();
            }
        }

        public static void AnimationOut(GameObject obj)
        {
            var cg = obj.GetComponent<CanvasGroup>();
            // Deactivates only when the fade completes, so the object stays visible while it
            // fades.
            cg.DOFade(0f, .3f).SetTarget(obj).OnComplete(() => obj.SetActive(false));
        }
    }
}
