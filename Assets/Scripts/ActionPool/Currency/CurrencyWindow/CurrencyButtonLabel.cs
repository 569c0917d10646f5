/*
 * Sets a currency button's text, preferring a vocabulary key over literal text. When the button
 * has no icon, it moves the label's left anchor to 15% of the parent width.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.Currency.CurrencyWindow
{
    public class CurrencyButtonLabel : StrangeBehaviour, IInfoReceiver<CurrencyButtonInfo>
    {
        public void LoadInfo(CurrencyButtonInfo info)
        {
            if(!info.icon) {
                var rect = GetComponent<RectTransform>();
                rect.anchorMin = new Vector2(.15f, rect.anchorMin.y);
            }

            if(!string.IsNullOrEmpty(info.labelIDS))
            {
                GetComponent<VocabularyTextSetter>().IDS = info.labelIDS;
            }
            else if(!string.IsNullOrEmpty(info.label))
            {
                // With no key, the vocabulary setter is disabled and the literal label is written
                // directly; with neither, the text is left unchanged.
                GetComponent<VocabularyTextSetter>().enabled = false;
                GetComponent<Text>().text = info.label;
            }
        }
    }
}
