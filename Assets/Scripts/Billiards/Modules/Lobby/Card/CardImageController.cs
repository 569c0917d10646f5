/*
 * Tints and fills a lobby card's images: availability picks the material for the front image only,
 * while a new sprite is put on both the front and the back image, so the two faces always show the
 * same picture.
 */
using Assets.Scripts.Billiards.Modules.Lobby.GameConfig;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby.Card
{
    public class CardImageController : MonoBehaviour
    {
        [SerializeField]
        private Material desaturatedMaterial;
        [SerializeField]
        private Material normalMaterial;
        [SerializeField]
        private Image frontfaceCardImage;
        [SerializeField]
        private Image backfaceCardImage;

        public void SetCardAvaliability(bool cardAvailable)
        {
            // Only the front face gets the grey material; the back face keeps whatever material it
            // had.
            frontfaceCardImage.material = cardAvailable ? normalMaterial : desaturatedMaterial;
        }

        public void SetCardImage(Sprite newCardImage)
        {
            frontfaceCardImage.sprite = newCardImage;
            backfaceCardImage.sprite = newCardImage;
        }
    }
}
