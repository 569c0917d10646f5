/*
 * Wires a button from CurrencyButtonInfo: it adds the click action and swaps the background sprite
 * only when one is supplied.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.Currency.CurrencyWindow
{
    public class CurrencyButton : StrangeBehaviour, IInfoReceiver<CurrencyButtonInfo>
    {
        public void LoadInfo(CurrencyButtonInfo info)
        {
            GetComponent<Button>().onClick.AddListener(info.buttonClickAction);
            if(info.backgroundSprite != null)
            {
                GetComponent<Image>().sprite = info.backgroundSprite;
            }
        }
    }
}
