/*
 * Spreads one CurrencyPanelInfo over this panel's hierarchy: other panel-level receivers get the
 * whole info, content receivers get contentInfo and button receivers get buttonInfo.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.Currency.CurrencyWindow
{
    public class CurrencyPanel : StrangeBehaviour, IInfoReceiver<CurrencyPanelInfo>
    {
        public void LoadInfo(CurrencyPanelInfo info)
        {
            foreach (IInfoReceiver<CurrencyPanelInfo> receiver in GetComponentsInChildren<IInfoReceiver<CurrencyPanelInfo>>())
            {
                // GetComponentsInChildren also returns components on this object, so skipping
                // itself stops LoadInfo from calling itself endlessly.
                if(receiver != this){
                    receiver.LoadInfo(info);
                }
            }
            foreach (IInfoReceiver<CurrencyPanelContentInfo> receiver in GetComponentsInChildren<IInfoReceiver<CurrencyPanelContentInfo>>())
            {
                receiver.LoadInfo(info.contentInfo);
            }
            foreach (IInfoReceiver<CurrencyButtonInfo> receiver in GetComponentsInChildren<IInfoReceiver<CurrencyButtonInfo>>())
            {
                receiver.LoadInfo(info.buttonInfo);
            }
        }
    }
}
