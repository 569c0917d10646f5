/*
 * Stretches a three-part sprite to a requested total width by scaling only the middle piece
 * horizontally. It then places the middle right after the left end and the right end right after
 * the middle. ExtensionWidth sets the middle's own width directly, and Show and Hide toggle all
 * three renderers together.
 */
namespace Assets.Scripts.Billiards.Modules.Table
{
    using System;
    using UnityEngine;

    public class Scale3Component : MonoBehaviour
    {
        [SerializeField]
        private SpriteRenderer LeftEnd;
        [SerializeField]
        private SpriteRenderer RightEnd;
        [SerializeField]
        private SpriteRenderer Middle;
        private float width;


        public float Width
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
                // Width 10 with ends 1 wide and a middle sprite 2 wide gives scale (10-1-1)/2 = 4.
                // A negative result is clamped to zero, so the middle collapses instead of
                // flipping.
                float mw = (value - LeftEnd.sprite.bounds.size.x - RightEnd.sprite.bounds.size.x) / Middle.sprite.bounds.size.x;
                mw = Math.Max(mw, 0);
                Middle.transform.localScale = new Vector3(mw, 1, 1);
                Middle.transform.localPosition = new Vector3(LeftEnd.sprite.bounds.size.x+LeftEnd.transform.localPosition.x,
                                                             Middle.transform.localPosition.y,
                                                             Middle.transform.localPosition.z);
                RightEnd.transform.localPosition = new Vector3(Middle.sprite.bounds.size.x * mw + Middle.transform.localPosition.x,
                                                               RightEnd.transform.localPosition.y,
                                                               RightEnd.transform.localPosition.z);
            }
        }

        public float ExtensionWidth
        {
            set
            {
                this.Width =
                    value + LeftEnd.sprite.bounds.size.x + RightEnd.sprite.bounds.size.x;
            }
        }

        public void Awake()
        {
            // Uses the renderer's current world bounds, so any scale already on Middle counts
            // toward the starting width.
            Width = Middle.bounds.size.x;
        }

        public void Show()
        {
            Middle.enabled = RightEnd.enabled = LeftEnd.enabled = true;
        }

        public void Hide()
        {
            Middle.enabled = RightEnd.enabled = LeftEnd.enabled = false;
        }
    }
}
