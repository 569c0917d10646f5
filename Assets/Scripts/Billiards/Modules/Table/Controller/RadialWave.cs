using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Controller
{
    /// <summary>
    /// A wave around a ball: it grows to EndScale while fading out, then removes itself.
    /// </summary>
    public class RadialWave : MonoBehaviour
    {
        [SerializeField]
        private SpriteRenderer wave;

        [SerializeField]
        private float duration = 1f;

        public float EndScale = 1f;

        private void Start()
        {
            transform.DOScale(EndScale, duration);
            wave.DOFade(0f, duration).OnComplete(() => Destroy(gameObject));
        }

        private void OnDestroy()
        {
            transform.DOKill();
            wave.DOKill();
        }
    }
}
