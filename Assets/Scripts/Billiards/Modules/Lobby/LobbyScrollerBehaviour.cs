/*
 * Disables the ScrollRect when its content is narrower than the view and otherwise scrolls to the
 * left edge; the check runs from a zero-delay DOTween call rather than directly in Start.
 */
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby
{
    public class LobbyScrollerBehaviour : StrangeBehaviour
    {
        [SerializeField]
        private ScrollRect scrollRect;

        protected override void Start()
        {
            DOVirtual.DelayedCall(0f, checkContent);
        }

        private void checkContent()
        {
            // Compares the sizeDelta widths: for example, an 800-wide view with 600-wide content
            // disables scrolling, while equal widths keep it enabled.
            if (scrollRect.GetComponent<RectTransform>().sizeDelta.x > scrollRect.content.sizeDelta.x)
            {
                scrollRect.enabled = false;
            }
            else
            {
                // A value of 0 is the left end of horizontal scrolling.
                scrollRect.horizontalNormalizedPosition = 0f;
            }
        }
    }
}
