/*
 * Sizes and orients the tooltip background for the anchor corner by rotating it in steps of 90
 * degrees and mirroring it on X. The same image thereby serves every corner. Scale and rotation
 * start from the background's current values, so cases that set nothing keep what it already had.
 */
using Assets.Scripts.Billiards.App.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.App.Tooltip
{
    public class TooltipController : MonoBehaviour
    {
        [SerializeField]
        Image Background;

        public void SetRectTransformToBackground(Vector2 sizeDelta, Anchor anchore)
        {
            Background.rectTransform.sizeDelta = sizeDelta;

            Vector3 localScale = Background.rectTransform.localScale;
            Vector3 localRotation = Background.rectTransform.localRotation.eulerAngles;

            // Traces: LEFT+BOTTOM gives rotation -90 and X mirrored; LEFT+TOP gives rotation -90;
            // RIGHT+TOP gives rotation 90 and X mirrored; RIGHT+BOTTOM gives rotation 90.
            switch (anchore.Horizontal)
            {
                case AnchorHorizontal.CENTER:
                    break;
                case AnchorHorizontal.LEFT:
                    localRotation.z = -90f;
                    if (anchore.Vertical == AnchorVertical.BOTTOM)
                        localScale.x = -1;
                    break;
                case AnchorHorizontal.RIGHT:
                    if (anchore.Vertical == AnchorVertical.TOP)
                        localScale.x = -1;
                    break;
            }
            switch (anchore.Vertical)
            {
                case AnchorVertical.CENTER:
                    break;
                case AnchorVertical.TOP:
                case AnchorVertical.BOTTOM:
                    if (anchore.Horizontal == AnchorHorizontal.RIGHT)
                        localRotation.z = 90f;
                    // With TOP or BOTTOM the image is turned a quarter, so width and height are
                    // swapped: a 200x80 request becomes sizeDelta 80x200.
                    Background.rectTransform.sizeDelta = new Vector2(sizeDelta.y, sizeDelta.x);
                    break;
            }
            Background.rectTransform.localScale = localScale;
            Background.rectTransform.localRotation = Quaternion.Euler(localRotation);
        }
    }
}
