/*
 * Tints this object's Image with the panel color from CurrencyPanelInfo.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.Currency.CurrencyWindow
{
    public class CurrencyPanelBackground : StrangeBehaviour, IInfoReceiver<CurrencyPanelInfo>
    {
        public void LoadInfo(CurrencyPanelInfo info)
        {
            GetComponent<Image>().color = info.panelColor;
        }
    }
}
