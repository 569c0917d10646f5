/*
 * Shows the info's icon on this Image, or disables the Image when no icon is given, which
 * CurrencyButtonLabel answers by shifting its left edge.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.Currency.CurrencyWindow
{
    public class CurrencyButtonIcon : StrangeBehaviour, IInfoReceiver<CurrencyButtonInfo>
    {
        public void LoadInfo(CurrencyButtonInfo info)
        {
            if(info.icon) {
                GetComponent<Image>().sprite = info.icon;
            } else {
                GetComponent<Image>().enabled = false;
            }
        }
    }
}
