/*
 * Chooses which panels a currency window shows and caches the result per currency. The abstract
 * base stores whatever CreateNewWindowInfo returns in a dictionary keyed by CurrencyType, until
 * ResetCachedWindows replaces it. The base also builds the randomized heart and coin layouts.
 * Subclasses decide which layout each currency gets and configure the window GameObject in
 * InitWindow. The random roll happens only when a window is first built, so a cached window keeps
 * the same panels until the cache is reset. TryMatchingOnCurrencyConvertResult, attached by the
 * not-enough manager, opens pre-matching once reloaded player info shows enough hearts for the
 * chosen table.
 */
using Assets.Scripts.ActionPool.ChooseCollectible;
using Assets.Scripts.ActionPool.Currency.CurrencyWindow;
using Assets.Scripts.ActionPool.Currency.Signals;
using Assets.Scripts.ActionPool.PreMatching.Signals;
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.Currency.CurrencyWindow
{
  public abstract class CurrencyWindowsManager : ICurrencyWindowManager
  {
    [Inject]
    public CloseTopWindowSignal CloseWindowSignal { get; set; }

    [Inject]
    public ShowChooseCollectibleSignal ShowChooseCollectibleSignal { get; set; }

    [Inject]
    public PlayerGamestateModel PlayerGamestateModel { get; set; }

    [Inject]
    public CurrencyService CurrencyService { get; set; }

    [Inject]
    public AppStateModel AppStateModel { get; set; }

    [Inject]
    public CurrencyPanelsFactory CurrencyPanelsFactory { get; set; }

    [Inject]
    public AdsService AdsService { get; set; }

    /// <summary>
    /// Set by InitWindow; subclasses read its components right after setting it.
    /// </summary>
    public GameObject activeWindow;

    /// <summary>
    /// The crystal heart panel appears only when half the Gold balance reaches 4, and its price is
    /// capped at 10.
    /// </summary>
    private int minCrystalHeartPrice = 4;
    private int maxCrystalHeartPrice = 10;
    /// <summary>
    /// Coins granted per crystal. Example: 3 crystals give 135 coins.
    /// </summary>
    private int crystalToCoinsValueRatio = 45;

    private Dictionary<CurrencyType, CurrencyWindowInfo> cachedWindows = new Dictionary<CurrencyType, CurrencyWindowInfo>();

    public virtual void InitWindow(GameObject window)
    {
      activeWindow = window;
    }

    public virtual CurrencyWindowInfo GetWindowInfoToDisplay(CurrencyType currencyToPurchase)
    {
      // A cached entry is returned as the same instance, not a copy.
      if (cachedWindows.ContainsKey(currencyToPurchase))
      {
        var content = cachedWindows[currencyToPurchase];

        return content;
      }

      var info = CreateNewWindowInfo(currencyToPurchase);

      // A null result is cached too, so an unsupported currency keeps returning null until reset.
      cachedWindows.Add(currencyToPurchase, info);

      return info;
    }

    public void ResetCachedWindows()
    {
      // Swaps in a new dictionary, so every window is rebuilt, and re-rolled, on its next request.
      cachedWindows = new Dictionary<CurrencyType, CurrencyWindowInfo>();
    }

    /// <summary>
    /// The base returns null; the subclasses override this.
    /// </summary>
    public virtual CurrencyWindowInfo CreateNewWindowInfo(CurrencyType currencyToPurchase)
    {
      return null;
    }

    #region HEARTS

    protected CurrencyWindowInfo GetMockedHeartWindowOnTopBarClick()
    {
      // Example: Gold 15 gives 15 / 2 = 7, then min(10, 7) = 7. Gold 30 gives 15, capped to 10.
      var crystalHeartPrice = Mathf.Min(maxCrystalHeartPrice, (int)(PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Gold / 2));
      // The integer Range gives a roll from 0 to 99. Below 50 the ad panel is offered if an ad is
      // ready. Otherwise the crystal panel is offered if affordable, and failing that only the
      // graphic and shop panels.
      var chance = UnityEngine.Random.Range(0, 100);

      // Show video
      if (chance < 50 && CanShowAdPanel())
      {
        return new CurrencyWindowInfo(
          "IDS_GET_HEARTS",
          CurrencyPanelsFactory.BUTZ,
          CurrencyPanelsFactory.GO_TO_SHOP_HEARTS,
          CurrencyPanelsFactory.WATCH_AN_AD_FOR_HEART
        );
      }

      // Crystal heart
      if (CanShowCrystalHeartPanel())
      {
        return new CurrencyWindowInfo(
          "IDS_GET_HEARTS",
          CurrencyPanelsFactory.BUTZ,
          CurrencyPanelsFactory.GO_TO_SHOP_HEARTS,
          CurrencyPanelsFactory.BUY_HEART_WITH_CRYSTALS(crystalHeartPrice)
        );
      }

      // Nothing...
      return new CurrencyWindowInfo(
          "IDS_GET_HEARTS",
          CurrencyPanelsFactory.BUTZ,
          CurrencyPanelsFactory.GO_TO_SHOP_HEARTS
        );
    }

    protected CurrencyWindowInfo GetMockedHeartWindowOnTableClick()
    {
      // Same price rule as the top-bar version.
      var crystalHeartPrice = Mathf.Min(maxCrystalHeartPrice, (int)(PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Gold / 2));
      // A roll of 0–44 gives the ad panel if an ad is ready. A roll below 90 that did not get the
      // ad panel gives the crystal panel, or no extra panel if that is unaffordable. A roll of
      // 90–99 gives a free heart. Example: a roll of 30 with no ad ready lands in the crystal
      // branch.
      var chance = UnityEngine.Random.Range(0, 100);

      // Show video
      if (chance < 45 && CanShowAdPanel())
      {
        return new CurrencyWindowInfo(
          "IDS_GET_HEARTS",
          CurrencyPanelsFactory.BUTZ,
          CurrencyPanelsFactory.GO_TO_SHOP_HEARTS,
          CurrencyPanelsFactory.WATCH_AN_AD_FOR_HEART
        );
      }
      // Crystal heart
      if (chance < 90)
      {
        if (CanShowCrystalHeartPanel())
        {
          return new CurrencyWindowInfo(
            "IDS_GET_HEARTS",
            CurrencyPanelsFactory.BUTZ,
            CurrencyPanelsFactory.GO_TO_SHOP_HEARTS,
            CurrencyPanelsFactory.BUY_HEART_WITH_CRYSTALS(crystalHeartPrice)
      );
        }
        // Too few crystals in the 0–89 range yields no extra panel and does not fall back to the
        // free heart.
        return new CurrencyWindowInfo(
          "IDS_GET_HEARTS",
          CurrencyPanelsFactory.BUTZ,
          CurrencyPanelsFactory.GO_TO_SHOP_HEARTS
        );
      }
      //Free heart
      if (chance >= 90)
      {
        // The free-heart panel claims 1 heart through CurrencyService.
        return new CurrencyWindowInfo(
          "IDS_GET_HEARTS",
          CurrencyPanelsFactory.BUTZ,
          CurrencyPanelsFactory.GO_TO_SHOP_HEARTS,
          CurrencyPanelsFactory.CLAIM_HEART_FOR_FREE
      );
      }

      // Nothing...
      return new CurrencyWindowInfo(
          "IDS_GET_HEARTS",
          CurrencyPanelsFactory.BUTZ,
          CurrencyPanelsFactory.GO_TO_SHOP_HEARTS
        );
    }
    #endregion

    #region COINS
    protected CurrencyWindowInfo GetMockedCoinsWindowOnTableClick()
    {
      var chance = UnityEngine.Random.Range(0, 100);
      // Example: Gold 2 gives 2 crystals for 90 coins, and Gold 10 is capped at 3 crystals for 135
      // coins.
      var crystalCoinValue = (int)Mathf.Min(3f, (long)PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Gold);
      var coinsAmount = crystalToCoinsValueRatio * crystalCoinValue;

      // Rolls 0–89 add the trade panel when any Gold is held. Rolls 90–99 and a zero balance give
      // the same panels without the trade.
      if (chance < 90)
      {
        // Trade Panel
        if (CanShowCrystalCoinPanel())
        {
          return new CurrencyWindowInfo(
            "IDS_GET_COINS",
            CurrencyPanelsFactory.BUTZ,
            CurrencyPanelsFactory.GO_TO_SHOP_COINS,
            CurrencyPanelsFactory.BUY_COINS_WITH_CRYSTALS(crystalCoinValue, coinsAmount),
            CurrencyPanelsFactory.PLAY_ANYWAY
          );
        }

        return new CurrencyWindowInfo(
            "IDS_GET_COINS",
            CurrencyPanelsFactory.BUTZ,
            CurrencyPanelsFactory.GO_TO_SHOP_COINS,
            CurrencyPanelsFactory.PLAY_ANYWAY
          );
      }
      else
      {
        return new CurrencyWindowInfo(
        "IDS_GET_COINS",
          CurrencyPanelsFactory.BUTZ,
          CurrencyPanelsFactory.GO_TO_SHOP_COINS,
          CurrencyPanelsFactory.PLAY_ANYWAY
        );
      }
    }
    #endregion

    private bool CanShowCrystalHeartPanel()
    {
      // Gold 8 gives 4, which passes; Gold 7 gives 3, which fails.
      return (int)(PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Gold / 2) >= minCrystalHeartPrice;
    }

    private bool CanShowCrystalCoinPanel()
    {
      return PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Gold > 0;
    }

    private bool CanShowAdPanel()
    {
      return AdsService.IsAdReady();
    }
  }

  public class NotEnoughCurrencyWindowManager : CurrencyWindowsManager
  {
    /// <summary>
    /// The window must already have a CurrencyWindowController, or the GetComponent call below
    /// returns null.
    /// </summary>
    public override void InitWindow(GameObject obj)
    {
      base.InitWindow(obj);
      // The not-enough window also proceeds to matching once player info reloads with the hearts the table costs.
      activeWindow.AddComponent<TryMatchingOnCurrencyConvertResult>();
      activeWindow.GetComponent<CurrencyWindowController>().purchasePlace = PurchasePlaces.Table_Enter;
    }

    public override CurrencyWindowInfo GetWindowInfoToDisplay(CurrencyType currencyToPurchase)
    {
      // The base returns the cached instance, so the replacement below writes into the cache.
      // Every coin layout ends with PLAY_ANYWAY. Rebuilding it here reads the currently selected
      // object's sprite again on each display instead of reusing the one from the first build.
      var info = base.GetWindowInfoToDisplay(currencyToPurchase);
      if (currencyToPurchase == CurrencyType.COINS)
      {
        info.panelsInfos[info.panelsInfos.Length - 1] = CurrencyPanelsFactory.PLAY_ANYWAY;
      }
      return info;
    }

    public override CurrencyWindowInfo CreateNewWindowInfo(CurrencyType currencyToPurchase)
    {
      if (currencyToPurchase == CurrencyType.COINS)
      {
        return GetMockedCoinsWindowOnTableClick();
      }
      if (currencyToPurchase == CurrencyType.HEARTS)
      {
        return GetMockedHeartWindowOnTableClick();
      }

      // Any currency other than coins or hearts logs an error. The null return is then cached by
      // the base.
      Debug.LogError("Returning null. Cannot create not-enough window for currency: " + currencyToPurchase.ToString());

      return null;
    }
  }

  public class OfferCurrencyWindowManager : CurrencyWindowsManager
  {
    [Inject]
    public OnCurrencyConvertResultSignal OnCurrencyConvertResultSignal { get; set; }

    [Inject]
    public CloseAllWindowsSignal CloseAllWindowsSignal { get; set; }

    public override void InitWindow(GameObject window)
    {
      base.InitWindow(window);
      activeWindow.GetComponent<CurrencyWindowController>().purchasePlace = PurchasePlaces.Table_Enter;

      // AddOnce removes the listener after its first run, so only the next conversion result
      // closes every window. Each InitWindow adds one more such listener.
      OnCurrencyConvertResultSignal.AddOnce((msg) => { CloseAllWindowsSignal.Dispatch(); });
    }

    public override CurrencyWindowInfo CreateNewWindowInfo(CurrencyType currencyToPurchase)
    {
      if (currencyToPurchase == CurrencyType.HEARTS)
      {
        return GetMockedHeartWindowOnTopBarClick();
      }

      Debug.LogError("Returning null. Cannot create offer window for currency: " + currencyToPurchase.ToString());

      return null;
    }
  }

}

/// <summary>
/// Once added to the window, dispatches the pre-matching window when player info loads and the hearts cover the table's cost.
/// </summary>
public class TryMatchingOnCurrencyConvertResult : StrangeBehaviour
{
  [Inject]
  public PlayerGamestateModel PlayerGamestateModel { get; set; }

  [Inject]
  public ConfigModel ConfigModel { get; set; }

  [Inject]
  public AppStateModel AppStateModel { get; set; }

  [Inject]
  public CloseTopWindowSignal CloseTopWindowSignal { get; set; }

  [Inject]
  public OpenPreMatchingWindowSignal OpenPreMatchingWindowSignal { get; set; }

  [Inject]
  public Assets.Scripts.Billiards.Modules.Lobby.Models.ChooseLevelModel ChooseLevelModel { get; set; }

  [Inject]
  public OnLoadPlayerInfoSignal OnLoadPlayerInfoSignal { get; set; }

  /// <summary>
  /// The listener is added in Start and removed in OnDestroy, so it lives only as long as the
  /// window it was attached to.
  /// </summary>
  protected override void Start()
  {
    base.Start();
    OnLoadPlayerInfoSignal.AddListener(OnLoadPlayerInfo);
  }

  void OnLoadPlayerInfo(string msg)
  {
    TryProceedToMatching();
  }

  void TryProceedToMatching()
  {
    // The table cost is read by using ActualLevel as an index into TableConfigs. Example: 3 hearts
    // against a cost of 2 dispatches the pre-matching signal. This method does not close the
    // window itself.
    if (PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Hearts.Value >= ConfigModel.TableConfigs.TableConfigs[(int)ChooseLevelModel.ActualLevel].Cost)
    {
      OpenPreMatchingWindowSignal.Dispatch();
    }
  }

  void OnDestroy()
  {
    OnLoadPlayerInfoSignal.RemoveListener(OnLoadPlayerInfo);
  }
}
