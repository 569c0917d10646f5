/*
 * Fills the panel message from CurrencyPanelContentInfo, setting the vocabulary key with its
 * parameters through VocabularyTextSetter and then the text color.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Common.Helpers;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.Currency.CurrencyWindow
{
    public class CurrencyPanelMessage : StrangeBehaviour, IInfoReceiver<CurrencyPanelContentInfo>
    {
        public void LoadInfo(CurrencyPanelContentInfo info)
        {
            VocabularyTextSetter vocSetter = GetComponent<VocabularyTextSetter>();
            vocSetter.Set(info.messageIDS, null, info.parameters);

            GetComponent<Text>().color = info.messageColor;
        }
    }
}
