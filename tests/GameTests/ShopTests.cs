using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.DailyBonus;
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
using UnityEngine;
using Xunit;

namespace GameTests;

/// <summary>
/// The shop's, special offers', daily bonus', player profile's and tutorial's jobs through the context as the
/// start builds it and the server stand-in. Prefabs are blank placeholders, so a test puts on them the
/// components the engine's prefabs would hold, and takes them off after.
/// </summary>
public class ShopTests : IDisposable
{
    readonly List<Component> supplied = new List<Component>();
    readonly List<WindowContentVO> shown = new List<WindowContentVO>();

    public ShopTests()
    {
        Harness.StartGame();
        Harness.Get<ShowWindowSignal>().AddListener(shown.Add);
    }

    public void Dispose()
    {
        foreach (var c in supplied) UnityEngine.Object.DestroyImmediate(c);
        EngineLoop.FrameTime = 1f / 60f;
    }

    T Hold<T>(GameObject prefab, params (string field, object value)[] fields) where T : Component
    {
        var c = prefab.AddComponent<T>();
        supplied.Add(c);
        foreach (var (field, value) in fields)
            typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(c, value);
        return c;
    }

    static PlayerInventoryModel Inventory => Harness.Get<PlayerGamestateModel>().PlayerInventoryModel;

    [Fact]
    public void TheDailyBonusIsReadyShownCollectedAndItsRewardApplied()
    {
        bool ready = false;
        Harness.Get<DailyBonusReadySignal>().AddOnce(() => ready = true);
        Harness.LoginAsGuest();
        Harness.RunUntil(() => ready);
        var bonus = Harness.Get<DailyBonusModel>();
        Assert.Equal(7, bonus.DailyBonusDays.Count);
        Assert.Equal(86400, bonus.BonusIntervalDuration);

        // The ticket screen, with the parts its prefab holds; a tap on it begins the collect.
        var screen = (GameObject)Resources.Load("Prefabs/DailyBonus/DailyBonusTicketScreen");
        Hold<DailyBonusTicketsList>(screen);
        Hold<BoxCollider2D>(screen);
        Hold<DailyBonusInputController>(screen);
        Hold<DailyBonusScrollController>(screen);
        Hold<DailyBonusCollectController>(screen);
        Harness.Get<ShowDailyBonusTicketScreenSignal>().Dispatch();
        Assert.True(bonus.WindowAlreadyShown);
        Harness.RunUntil(() => shown.Any(w => w.GameObject.name.StartsWith("DailyBonusTicketScreen")));

        long coins = Inventory.InGameCurrency.Gamechips.Value;
        List<IDailyBonusReward> rewards = null;
        Harness.Get<ProgressiveBonusCollectedSignal>().AddOnce(r => rewards = r);
        EngineLoop.RunFrame();
        Harness.Get<BeginCollectDailyBonusSignal>().Dispatch();
        Harness.RunUntil(() => rewards != null);
        Assert.False(bonus.HasBonusToCollect);
        Assert.Equal(DailyBonusAnimationState.PLAYING_COLLECT, Harness.Get<DailyBonusAnimationModel>().AnimationState);
        Assert.Equal(50, rewards.Single(r => r.Item == DailyBonusRewardItemType.COINS).Quantity);
        Assert.Equal(coins + 50, Inventory.InGameCurrency.Gamechips.Value);
    }
}
