/*
 * Spawns ten chip images at StartPosition, staggered by 0.2 s. Each follows a path tween supplied
 * by the caller while it pops up to a random size, shrinks back, fades out and is destroyed. All
 * tweens target this controller, and OnDestroy kills them with completion.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby.Matching
{
    public class AnimationGCController : MonoBehaviour
    {
        [SerializeField]
        private GameObject AnimationGamechips;
        [SerializeField]
        private Transform StartPosition;

        public void StartAnimation(PathAnimation PathAnimation)
        {
            // Chip i starts at i × 0.2 s, so the last one (i = 9) starts at 1.8 s. Each chip lasts
            // between 0.5 and 1.0 s: Random.Range(0.25, 0.75) plus 0.25.
            for (int i = 0; i < 10; ++i)
            {
                var chip = GameObject.Instantiate(AnimationGamechips);
                chip.transform.position = StartPosition.position;
                // Zero scale hides the chip until its sequence reaches its delay, where DOScale(1,
                // 0) snaps it to full size.
                chip.transform.localScale = Vector3.zero;
                // SetParent keeps world position by default, so the StartPosition placement
                // survives reparenting.
                chip.transform.SetParent(transform);

                var delay = i * 0.2f;
                var duration = Random.Range(0.25f, 0.75f) + 0.25f;

                DOTween.Sequence().SetTarget(this)
                    .Insert(delay, chip.transform.DOScale(1f, 0f))
                    .Insert(delay, ScaleAnimation(chip, duration))
                    .Insert(delay, PathAnimation.StartAnimation(chip, duration));

            }
        }

        /// <summary>
        /// Scales up to a random 1.8–2.5 over half the duration and back to 1 over the other half.
        /// The chip's Image then fades over 0.15 s and the chip is destroyed, so each chip needs an
        /// Image component.
        /// </summary>
        private Tweener ScaleAnimation(GameObject obj, float duration)
        {
            var fadeDuration = 0.15f;
            return obj.transform.DOScale(Random.Range(1.8f, 2.5f), duration * 0.5f)
                .OnComplete(() =>
                {
                    obj.transform.DOScale(1f, duration * 0.5f).OnComplete(()=>
                    {
                        obj.GetComponent<Image>().DOFade(0f, fadeDuration).OnComplete(() =>
                        {
                            Destroy(obj);
                        });
                    })
                    .SetTarget(this);
                })
                .SetTarget(this);
        }

        private void OnDestroy()
        {
            DOTween.Kill(this, true);
        }
    }

}
