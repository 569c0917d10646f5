/*
 * Fills one rules row with an icon and a localization key for its text.
 */
using Assets.Scripts.Billiards.App.Components;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby.Card
{
    public class RulesItem : MonoBehaviour
    {
        [SerializeField]
        private Image rulesImage;
        [SerializeField]
        private VocabularyTextSetter rulesText;

        internal void SetImage(Sprite newSprite)
        {
            rulesImage.sprite = newSprite;
        }

        internal void SetText(string newText)
        {
            // Receives an IDS key such as "IDS_TOOLTIP_BLITZ", not display text.
            rulesText.IDS = newText;
        }
    }
}
