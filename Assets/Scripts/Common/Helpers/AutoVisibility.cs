/*
 * Each frame, checks whether this RectTransform's bottom-left or bottom-right world corner lies
 * inside VisibleArea. When that result differs from Enabled, it activates or deactivates the
 * GameObject of every ToDisable component to match.
 */
using UnityEngine;

namespace Assets.Scripts.Common.Helpers
{
    public class AutoVisibility : MonoBehaviour
    {
        private RectTransform myTransfrom;

        public Rect VisibleArea;

        public Component[] ToDisable;

        public bool Enabled = true;

        /// <summary>
        /// Reused buffer, so GetWorldCorners allocates nothing per frame.
        /// </summary>
        private Vector3[] corners = new Vector3[4];

        void Start()
        {
            myTransfrom = GetComponent<RectTransform>();
        }

        void Update()
        {
            myTransfrom.GetWorldCorners(corners);
            // Corner 0 is bottom-left and corner 3 is bottom-right; Rect.Contains uses only their
            // x and y.
            bool visibleNextFrame = VisibleArea.Contains(corners[0]) || VisibleArea.Contains(corners[3]);

            if (Enabled != visibleNextFrame && ToDisable != null)
            {
                foreach (Component disableComponent in ToDisable)
                {
                    disableComponent.gameObject.SetActive(visibleNextFrame);
                    Enabled = visibleNextFrame;
                }
            }
        }
    }
}
