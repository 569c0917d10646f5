using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Table.PowerUp.StainOnScreen
{
    /// <summary>
    /// One ink stain: it stays for the given time, then fades out and removes itself.
    /// </summary>
    public class StainOnMainScreen : MonoBehaviour
    {
        private const float FADE_TIME = 0.5f;

        [SerializeField]
        private Image stain;

        /// <param name="time">Seconds the stain stays before it fades.</param>
        public void ShowStain(float time)
        {
            stain.DOFade(0f, FADE_TIME).SetDelay(time).OnComplete(() => Destroy(gameObject));
        }

        private void OnDestroy()
        {
            stain.DOKill();
        }
    }
}
