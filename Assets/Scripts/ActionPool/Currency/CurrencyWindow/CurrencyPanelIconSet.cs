/*
 * Fills a panel area with copies of iconPrefab that show the content's main graphic.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.Currency.CurrencyWindow
{
    public class CurrencyPanelIconSet : StrangeBehaviour, IInfoReceiver<CurrencyPanelContentInfo>
    {
        [SerializeField]
        public GameObject iconPrefab;

        public void LoadInfo(CurrencyPanelContentInfo info)
        {
            RectTransform rect = GetComponent<RectTransform>();

            // Raises the top edge by extraGraphicHeight, giving the icons more room.
            rect.offsetMax = new Vector2(rect.offsetMax.x, rect.offsetMax.y+info.extraGraphicHeight);

            // Copies, graphicsAmount in number, are placed at the local origin; zero or less
            // creates none, and icons from an earlier call are not removed.
            for(int i=0; i<info.graphicsAmount; i++) {
                GameObject iconObject = GameObject.Instantiate(iconPrefab, this.transform);
                iconObject.GetComponent<Image>().sprite = info.mainGraphic;
                iconObject.transform.localScale = Vector2.one;
                iconObject.transform.localPosition = Vector2.zero;
            }
        }
    }
}
