/*
 * Builds a currency window from a CurrencyWindowInfo. Each panel description is instantiated from
 * one of two prefabs under the panel container and handed its own info. The view is then widened
 * to fit the panels, and the whole window info is passed on to every other child component that
 * accepts it, such as the title. The analytics purchase place is a public field that the window
 * managers set, and the override reports it back.
 */
using Assets.Scripts.Billiards.App.Analytics.Components;
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.WindowManager.Controllers;
using UnityEngine;

namespace Assets.Scripts.ActionPool.Currency.CurrencyWindow
{
  public class CurrencyWindowController : WindowController, IInfoReceiver<CurrencyWindowInfo>
  {
    [SerializeField]
    private int padding;

    [SerializeField]
    private int spacing;

    [SerializeField]
    private GameObject panelPrefab;
    [SerializeField]
    private GameObject graphicPanelPrefab;

    [SerializeField]
    private RectTransform panelsContainter;
    [SerializeField]
    private RectTransform view;

    public PurchasePlaces purchasePlace;

    public void LoadInfo(CurrencyWindowInfo info)
    {
      foreach (var panelInfo in info.panelsInfos)
      {
        GameObject panel;
        // A panel with graphicInfo uses the graphic prefab, and any other panel uses the regular
        // one. Both prefabs need an IInfoReceiver<CurrencyPanelInfo> component, or the LoadInfo
        // call below fails with a null reference.
        if (panelInfo.graphicInfo == null)
        {
          panel = Instantiate(panelPrefab, panelsContainter);
        }
        else
        {
          panel = Instantiate(graphicPanelPrefab, panelsContainter);
        }
        panel.transform.localScale = Vector3.one;
        panel.transform.localPosition = Vector2.zero;

        panel.GetComponent<IInfoReceiver<CurrencyPanelInfo>>().LoadInfo(panelInfo);
      }

      // Runs after all panels are filled, so their widths already reflect the content they loaded.
      FitToPanels();

      // GetComponentsInChildren also returns components on this GameObject, so the check keeps the
      // controller from calling itself again.
      foreach (var receiver in GetComponentsInChildren<IInfoReceiver<CurrencyWindowInfo>>())
        if (receiver != this)
          receiver.LoadInfo(info);

    }

    private void FitToPanels()
    {
      // Forces layout to update so that child rects hold their current sizes. Example: three
      // children 200 wide, spacing 10 and padding 20 give 3 × (200 + 20) + 40 = 700.
      Canvas.ForceUpdateCanvases();
      var width = 0f;

      foreach (RectTransform child in panelsContainter) //recalculate after resize
        width += (child.rect.width + 2 * spacing);

      width += 2 * padding;

      // Only the width changes; the view keeps its current height.
      view.sizeDelta = new Vector2(width, view.rect.height);
    }

    public override PurchasePlaces GetAnalyticsPurchasePlace()
    {
      return purchasePlace;
    }
  }
}
