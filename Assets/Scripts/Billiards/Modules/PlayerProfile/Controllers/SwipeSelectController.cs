/*
 * Runs a horizontal carousel of five Image slots that show consecutive entries of a cyclic sprite
 * array. Dragging moves the content object sideways by the pointer's travel, clamped to one item
 * spacing. On release, a move past changeSensitivity shifts the selected offset by one, jumps the
 * content back by one spacing so the picture stays in place, refills the slots and raises
 * LeftSwipe or RightSwipe with the wrapped index. Each frame, Update eases the content back to x =
 * 0 when it is not dragged, shrinks slots by their distance from center, and refreshes the clip
 * rectangle on the material copy.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers
{
    public class SwipeSelectController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
    {
        public event Action<int> LeftSwipe;
        public event Action<int> RightSwipe;

        /// <summary>
        /// Horizontal gap between neighbouring slots; also used as the drag clamp and as the jump
        /// applied on a swipe.
        /// </summary>
        [SerializeField]
        private float distanceBetweenItems = 440;
        /// <summary>
        /// Minimum content offset at release that counts as a swipe; compared with strict &gt; and
        /// &lt;, so exactly 50 does not count.
        /// </summary>
        [SerializeField]
        private float changeSensitivity = 50;
        /// <summary>
        /// Starting velocity handed to SmoothDamp after a swipe, with its sign chosen to point
        /// toward zero.
        /// </summary>
        [SerializeField]
        private float snapSpeed = 2000;
        [SerializeField]
        private float maxCenterScale = 1.3f;
        [SerializeField]
        private float scaleVariation = 0.5f;

        [SerializeField]
        private Sprite[] sprites;
        [SerializeField]
        private Image[] images;
        [SerializeField]
        private Material imagesMaterial;
        [SerializeField]
        private GameObject content;

        private Material material;
        private RectTransform rectTransform;
        private Vector3[] corners;
        private Vector2 downPosition;
        private bool isBeingDragged;
        private float currentSpeed;
        /// <summary>
        /// Unwrapped selection offset that may go negative or past sprites.Length; it is wrapped
        /// only when slots are filled or the index is read.
        /// </summary>
        private int imageOffset;

        public void Start()
        {
            this.rectTransform = GetComponent<RectTransform>();
            this.corners = new Vector3[4];
            // Per-instance copy of the inspector material, given to every slot so shader values
            // set here leave the asset untouched; OnDestroy destroys it.
            this.material = new Material(this.imagesMaterial);
            this.FillImages(this.imageOffset);
            this.content.transform.localPosition = new Vector3(0,0,0);
            this.SetMaterial();
            this.SetShaderConstants();
        }
        public void SetValue(int value)
        {
            // Jumps the selection without moving the content or raising either event.
            this.imageOffset = value;
            this.FillImages(this.imageOffset);
        }

        public void Update()
        {
            this.SetShaderConstants();

            if (!this.isBeingDragged)
            {
                // Easing stops once the content is within 1 unit of center; SmoothDamp, with a 0.5
                // s smooth time, keeps its velocity in currentSpeed between frames.
                if(Math.Abs(this.content.transform.localPosition.x) > 1)
                {
                    this.content.transform.localPosition = 
                            new Vector3(Mathf.SmoothDamp(this.content.transform.localPosition.x, 0,ref currentSpeed, 0.5f), 0f, 0f);
                }
            }

            foreach (var image in this.images)
            {
                // Distance from this object's center divided by its x scale; scale =
                // maxCenterScale - scaleVariation * diff / 8, so with the defaults diff 0 gives
                // 1.3 and diff 8 gives 0.8.
                var diff = Vector3.Distance(image.transform.position, transform.position) / transform.localScale.x;
                image.transform.localScale = new Vector3(this.maxCenterScale, this.maxCenterScale, this.maxCenterScale) - new Vector3(this.scaleVariation, this.scaleVariation, this.scaleVariation) * (diff / 8);
            }
        }

        private void SetShaderConstants()
        {
            // Unity fills corners clockwise from bottom-left, so indices 0 and 2 are the
            // bottom-left and top-right world corners sent to the shader each frame.
            this.rectTransform.GetWorldCorners(this.corners);

            foreach (var image in this.images)
            {
                image.material.SetVector("_ClipRectLeftTop", new Vector2(this.corners[0].x, this.corners[0].y));
                image.material.SetVector("_ClipRectRightBottom", new Vector2(this.corners[2].x, this.corners[2].y));
            }
        }

        private void SetMaterial()
        {
            foreach (var image in this.images)
            {
                image.material = this.material;
            }
        }

        private void FillImages(int offset)
        {
            // Slot i + 2 gets sprite offset + i at x = i * distanceBetweenItems, so images needs
            // at least five entries and sprites at least one. With four sprites and offset 0, ids
            // -2..2 map to sprites 2, 3, 0, 1, 2 at x -880 to 880.
            for (int i = -2; i <= 2; i++)
            {
                var imagesId = offset + i;
                // Adding the length until the id is non-negative keeps % from producing a negative
                // index.
                while (imagesId < 0)
                {
                    imagesId += this.sprites.Length;
                }
                this.images[i + 2].transform.localPosition = new Vector3(this.distanceBetweenItems * i, 0f, 0f);
                this.images[i + 2].sprite = this.sprites[imagesId % this.sprites.Length];
                this.images[i + 2].SetNativeSize();
            }
        }

        public int getSelectedIndex()
        {
            var index = this.imageOffset;
            // Same wrap as FillImages: with four sprites, offset -1 gives 3 and offset 5 gives 1.
            while (index < 0)
            {
                index += this.sprites.Length;
            }
            return index % this.sprites.Length;
        }

        public void OnDestroy()
        {
            // Releases the material copy made in Start.
            UnityEngine.Object.Destroy(this.material);
        }
        public void OnPointerDown(PointerEventData eventData)
        {
            this.downPosition = eventData.position;
            this.isBeingDragged = true;
        }
        public void OnPointerUp(PointerEventData eventData)
        {
            this.isBeingDragged = false;
            OnDrag(eventData);

            // If item was moved more than changeSensitivity, then change currently selected item
            if (this.content.transform.localPosition.x > this.changeSensitivity)
            {
                // Dragged right. Released at x = 100 with spacing 440, the content moves to -340
                // while the offset drops by one, so the sprite that was at +100 now sits in the
                // center slot at -340; easing then brings it to 0.
                this.content.transform.localPosition -= new Vector3(this.distanceBetweenItems, 0f, 0f);
                this.currentSpeed = this.snapSpeed;
                this.imageOffset--;
                this.FillImages(this.imageOffset);
                if (this.LeftSwipe != null)
                {
                    this.LeftSwipe(this.getSelectedIndex());
                }
            }
            else if (this.content.transform.localPosition.x < -this.changeSensitivity)
            {
                this.content.transform.localPosition += new Vector3(this.distanceBetweenItems, 0f, 0f);
                // Mirror case: the content jumps right, and the negative starting velocity moves
                // it left toward 0.
                this.currentSpeed = -this.snapSpeed;
                this.imageOffset++;
                this.FillImages(this.imageOffset);
                if (this.RightSwipe != null)
                {
                    this.RightSwipe(this.getSelectedIndex());
                }
            }
        }
        public void OnDrag(PointerEventData eventData)
        {
            if (this.isBeingDragged)
            {
                // Screen-pixel travel since pointer down, applied directly as local x and clamped
                // so the content never moves more than one spacing.
                var diff = eventData.position.x - this.downPosition.x;
                this.content.transform.localPosition = 
                    new Vector3(Mathf.Clamp(diff, -this.distanceBetweenItems, this.distanceBetweenItems), 0f, 0f);
            }
        }
    }
}
