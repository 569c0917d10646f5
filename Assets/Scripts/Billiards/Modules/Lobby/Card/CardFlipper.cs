using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.Card
{
    /// <summary>
    /// Turns a stake card between its front and back faces: it narrows to edge-on, the faces
    /// swap, and it widens back. Flips are ignored while disabled or while one is running.
    /// </summary>
    public class CardFlipper : MonoBehaviour
    {
        [SerializeField]
        private GameObject frontFace;
        [SerializeField]
        private GameObject backFace;
        [SerializeField]
        private float flipTime = 0.3f;

        private bool flipDisabled = true;

        public void SetFlipDisabled(bool disabled)
        {
            flipDisabled = disabled;
        }

        public void FlipToBack()
        {
            Flip(backFace, frontFace);
        }

        public void FlipToFront()
        {
            Flip(frontFace, backFace);
        }

        private void Flip(GameObject shown, GameObject hidden)
        {
            if (flipDisabled || shown.activeSelf)
            {
                return;
            }

            flipDisabled = true;
            DOTween.Sequence()
                .Append(transform.DOScale(new Vector3(0f, 1f, 1f), flipTime / 2f))
                .AppendCallback(() =>
                {
                    hidden.SetActive(false);
                    shown.SetActive(true);
                })
                .Append(transform.DOScale(Vector3.one, flipTime / 2f))
                .OnComplete(() => flipDisabled = false)
                .SetTarget(this);
        }

        private void OnDestroy()
        {
            DOTween.Kill(this);
        }
    }
}
