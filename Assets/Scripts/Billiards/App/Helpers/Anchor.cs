using UnityEngine;

namespace Assets.Scripts.Billiards.App.Helpers
{
    /// <summary>
    /// A corner, edge or centre of the parent rect, e.g. RIGHT TOP is the top right corner.
    /// </summary>
    public class Anchor
    {
        public AnchorHorizontal Horizontal { get; private set; }
        public AnchorVertical Vertical { get; private set; }

        public Anchor(AnchorHorizontal horizontal, AnchorVertical vertical)
        {
            Horizontal = horizontal;
            Vertical = vertical;
        }

        /// <summary>
        /// Puts both anchors of the rect at this point of its parent.
        /// </summary>
        public void ChangeAnchoreInRecTransform(RectTransform rectTransform)
        {
            var x = Horizontal == AnchorHorizontal.LEFT ? 0f : Horizontal == AnchorHorizontal.RIGHT ? 1f : 0.5f;
            var y = Vertical == AnchorVertical.BOTTOM ? 0f : Vertical == AnchorVertical.TOP ? 1f : 0.5f;
            rectTransform.anchorMin = rectTransform.anchorMax = new Vector2(x, y);
        }
    }
}
