/*
 * Builds the CurrencyPanelInfo descriptions that the window managers assemble into windows. Each
 * property getter and method creates new objects on every call, so no panel info is shared between
 * windows. Sprites are looked up by key through DynamicSprite when the panel is built. The button
 * lambdas capture the injected services and signals and call them only when clicked. All panels
 * use defaultPanelColor.
 */
using Assets.Scripts;
using Assets.Scripts.ActionPool.Analytics;
using Assets.Scripts.ActionPool.Analytics.Helper;
using Assets.Scripts.ActionPool.ChooseCollectible;
using Assets.Scripts.ActionPool.Currency;
using Assets.Scripts.ActionPool.Currency.CurrencyWindow;
using Assets.Scripts.ActionPool.PreMatching.Signals;
using Assets.Scripts.Billiards.App.Analytics.Services;
using Assets.Scripts.Billiards.App.Analytics.Signals;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Assets.Scripts.Billiards.App.Models;

public class CurrencyPanelsFactory
{
  [Inject]
  public CloseTopWindowSignal CloseWindowSignal { get; set; }

  [Inject]
  public ShowChooseCollectibleSignal ShowChooseCollectibleSignal { get; set; }

  [Inject]
  public AnalyticsShowShopSignal AnalyticsShowShopSignal { get; set; }

  [Inject]
  public OpenPreMatchingWindowSignal OpenPreMatchingWindowSignal { get; set; }

  [Inject]
  public PlayerGamestateModel PlayerGamestateModel { get; set; }

  [Inject]
  public CurrencyService CurrencyService { get; set; }

  [Inject]
  public AppStateModel AppStateModel { get; set; }

  [Inject]
  public AdsService AdsService { get; set; }

  [Inject]
  public DynamicSprite DynamicSprite { get; set; }

  /// <summary>
  /// Static, so every factory instance uses the same color.
  /// </summary>
  private static Color defaultPanelColor = new Color32(40, 200, 200, 255);

  /// <summary>
  /// Shows one heart graphic; the button claims 1 heart for free.
  /// </summary>
  public CurrencyPanelInfo CLAIM_HEART_FOR_FREE
  {
    get
    {
      return new CurrencyPanelInfo(
        defaultPanelColor,
        new CurrencyPanelContentInfo(1, "IDS_CLAIM_HEARTS", DynamicSprite.GetSprityBy("hearts"), Color.white),
        new CurrencyButtonInfo("IDS_CLAIM", () => { CurrencyService.ClaimFreeCurrency(CurrencyType.HEARTS, 1); }));
    }
  }

  /// <summary>
  /// Shows five coin graphics, while the button claims 50 coins.
  /// </summary>
  public CurrencyPanelInfo CLAIM_COINS_FOR_FREE
  {
    get
    {
      return new CurrencyPanelInfo(
        defaultPanelColor,
        new CurrencyPanelContentInfo(5, "IDS_CLAIM_COINS", DynamicSprite.GetSprityBy("coins"), Color.white),
        new CurrencyButtonInfo("IDS_CLAIM", () => { CurrencyService.ClaimFreeCurrency(CurrencyType.COINS, 50); }));
    }
  }

  public CurrencyPanelInfo WATCH_AN_AD_FOR_HEART
  {
    get
    {
      // The button has an empty label, and the "ads" sprite serves as its background.
      return new CurrencyPanelInfo(
        defaultPanelColor,
        new CurrencyPanelContentInfo(3, "IDS_WATCH_AD_HEARTS", DynamicSprite.GetSprityBy("hearts"), Color.white),
        new CurrencyButtonInfo(string.Empty, () =>
        {
          // The heart is granted only in the first callback. The second callback ignores its
          // result, so nothing else happens through it.
          AdsService.ShowAd(
          () =>
          {
            CurrencyService.GetCurrencyForAd(CurrencyType.HEARTS, 1);
          },
          (result) =>
          {
          });
        }, DynamicSprite.GetSprityBy("ads")));
    }
  }

  public CurrencyPanelInfo GO_TO_SHOP_HEARTS
  {
    get
    {
      return new CurrencyPanelInfo(
        defaultPanelColor,
        new CurrencyPanelContentInfo(3, "IDS_GO_SHOP_HEARTS", DynamicSprite.GetSprityBy("hearts"), Color.white),
        new CurrencyButtonInfo("IDS_GO", () =>
        {
          // Closes the top window first, then opens the collectible chooser and reports the hearts
          // shop button to analytics.
          CloseWindowSignal.Dispatch();
          ShowChooseCollectibleSignal.Dispatch();
          AnalyticsShowShopSignal.Dispatch(ShopButtonID.CurrencyPanelHearts);
        }));
    }
  }

  public CurrencyPanelInfo GO_TO_SHOP_COINS
  {
    get
    {
      return new CurrencyPanelInfo(
        defaultPanelColor,
        new CurrencyPanelContentInfo(3, "IDS_GO_SHOP_COINS", DynamicSprite.GetSprityBy("coins"), Color.white),
        new CurrencyButtonInfo("IDS_GO", () =>
        {
          // Same order as the hearts version, but reports the coins shop button.
          CloseWindowSignal.Dispatch();
          ShowChooseCollectibleSignal.Dispatch();
          AnalyticsShowShopSignal.Dispatch(ShopButtonID.CurrencyPanelCoins);
        }));
    }
  }

  /// <summary>
  /// price is in crystals for 1 heart. Example: price 7 shows "x7" on the button, and "1" fills the
  /// message parameter.
  /// </summary>
  public CurrencyPanelInfo BUY_HEART_WITH_CRYSTALS(int price)
  {
    return new CurrencyPanelInfo(
      defaultPanelColor,
      new CurrencyPanelContentInfo(1, "IDS_CONVERT_HEARTS", DynamicSprite.GetSprityBy("hearts"), Color.white, "1"),
      new CurrencyButtonInfo(DynamicSprite.GetSprityBy("crystals"), "x" + price, () =>
      {
        CurrencyService.ConvertCurrency(CurrencyType.CRYSTALS, price, CurrencyType.HEARTS, 1);
      }));
  }

  /// <summary>
  /// Example: price 3 and coinsAmount 135 show "x3" on the button and "135" in the message.
  /// Clicking converts 3 crystals into 135 coins.
  /// </summary>
  public CurrencyPanelInfo BUY_COINS_WITH_CRYSTALS(int price, int coinsAmount)
  {
    return new CurrencyPanelInfo(
      defaultPanelColor,
      new CurrencyPanelContentInfo(5, "IDS_CONVERT_COINS", DynamicSprite.GetSprityBy("coins"), Color.white, coinsAmount.ToString()),
      new CurrencyButtonInfo(DynamicSprite.GetSprityBy("crystals"), "x" + price, () =>
        {
          CurrencyService.ConvertCurrency(CurrencyType.CRYSTALS, price, CurrencyType.COINS, coinsAmount);
        }));
  }

  public CurrencyPanelInfo BUTZ
  {
    get
    {
      // A graphic-only panel of 600 × 600 offset by (-50, 50). Its non-null graphicInfo makes the
      // controller use the graphic prefab.
      return new CurrencyPanelInfo(defaultPanelColor, new PanelGraphicInfo(new Vector2(600, 600), new Vector2(-50, 50)));
    }
  }

  public CurrencyPanelInfo PLAY_ANYWAY
  {
    get
    {
      // The mascot sprite is read from whichever UI object is currently selected in the
      // EventSystem. This getter therefore depends on being read right after a click on an object
      // that has an Image. With no selection, or no Image on it, the panel is built with no
      // mascot sprite.
      GameObject selectedObject = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
      Image selectedImage = selectedObject != null ? selectedObject.GetComponent<Image>() : null;
      Sprite MascotSprite = selectedImage != null ? selectedImage.sprite : null;
      // The 80f argument selects the constructor that sets extraGraphicHeight.
      return new CurrencyPanelInfo(
        defaultPanelColor,
        new CurrencyPanelContentInfo(1, "IDS_PLAY_ANYWAY", MascotSprite, Color.white, 80f),
        new CurrencyButtonInfo("IDS_PLAY", () =>
        {
          // Closes the currency window and opens pre-matching, so the player continues without
          // buying anything.
          CloseWindowSignal.Dispatch();
          OpenPreMatchingWindowSignal.Dispatch();
        }));
    }
  }
}
