/*
 * Each frame, while scaleCard is set, resizes the card from its world x position, so cards near x
 * = 0 appear slightly larger than those farther out.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.Card {

    public class CardScaler : MonoBehaviour {

        const float DISTANCE_THRESHOLD = 70f;
        const float SCALE_RANGE = 0.1f;
        const float HALF_PI = Mathf.PI / 2f;

        private RectTransform rectTransform;

        [SerializeField]
        public bool scaleCard = true;

        void Awake() {
            rectTransform = GetComponent<RectTransform>();
        }

        void Update() {
            if (scaleCard) {
                ScaleLobbyCard();
            }
        }

        private void ScaleLobbyCard() {
            // Positions beyond ±70 clamp to ±70, giving ang = ±π/2 and scale 1.0. For example, x =
            // 35 gives ratio 0.5, ang = π/4, cos ≈ 0.707 and scale ≈ 1.071.
            float dist = Mathf.Clamp(rectTransform.position.x, -DISTANCE_THRESHOLD, DISTANCE_THRESHOLD);
            float distRatio = dist / DISTANCE_THRESHOLD;
            float ang = distRatio * HALF_PI;

            // scale goes from 1.1 at the center down to 1.0 when ang is pi/2
            float scale = 1f + SCALE_RANGE * Mathf.Cos(ang);
            // The z scale stays 1, so only the UI width and height change.
            rectTransform.localScale = new Vector3(scale, scale, 1f);
        }
    }
}
