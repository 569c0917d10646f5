using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System;
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.App;
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
using Assets.Scripts.Billiards.Modules.DailyBonus;
using Assets.Scripts.Billiards.Modules.Lobby;
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Achievements;
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers;
using Assets.Scripts.Billiards.Modules.PlayerProfile;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.Modules.Shop.SortNFiltr;
using Assets.Scripts.Billiards.Modules.Shop;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Controllers;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Models;
using Assets.Scripts.Billiards.Modules.Table.Balls;
using Assets.Scripts.Billiards.Modules.Table.Context;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Billiards.Modules.Table;
using Assets.Scripts.Billiards.Modules.Tutorial;
using Assets.Scripts.Common.Helpers;
using UnityEngine.UI;
using UnityEngine;
using Xunit;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;

namespace GameTests;

/// <summary>
/// The shop's, special offers', daily bonus', player profile's and tutorial's jobs through the context as the
/// start builds it and the server stand-in. Prefabs are blank placeholders, so a test puts on them the
/// components the engine's prefabs would hold, and takes them off after.
/// </summary>
public class ShopTests : IDisposable
{
    readonly List<UnityEngine.Object> supplied = new List<UnityEngine.Object>();
    readonly List<WindowContentVO> shown = new List<WindowContentVO>();

    public ShopTests()
    {
        Harness.StartGame();
        Harness.Get<ShowWindowSignal>().AddListener(shown.Add);
    }

    public void Dispose()
    {
        Harness.TakeOffSupplied();
        foreach (var c in supplied) UnityEngine.Object.DestroyImmediate(c);
        EngineLoop.FrameTime = 1f / 60f;
    }

    /// <summary>A new object under the parent, taken off after the test.</summary>
    GameObject Child(Transform parent, string name, params Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.SetParent(parent, false);
        supplied.Add(go);
        return go;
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
        var screen = Resources.Load<GameObject>("Prefabs/DailyBonus/DailyBonusTicketScreen");
        Harness.Supply<DailyBonusTicketsList>(screen);
        Harness.Supply<BoxCollider2D>(screen);
        Harness.Supply<DailyBonusInputController>(screen);
        Harness.Supply<DailyBonusScrollController>(screen);
        Harness.Supply<DailyBonusCollectController>(screen);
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

    [Fact]
    public void ANewWeeksBonusReplacesTheLastWeeksDays()
    {
        Harness.LoginAsGuest();
        var bonus = Harness.Get<DailyBonusModel>();
        Harness.RunUntil(() => bonus.HasDataToShow);
        Assert.Equal(1, bonus.ActiveWeek);

        // The reply a server gives on the first day of the next week.
        var day = "{\"bonus_type\":\"normal\",\"rewards\":{\"guaranteed\":[{\"item\":\"coins\",\"quantity\":70}]}}";
        Harness.Get<OnGetProgressiveBonusSignal>().Dispatch("{\"active_day\":0,\"active_week\":2,\"progressive_bonus\":[" + string.Join(",", Enumerable.Repeat(day, 7)) + "]}");
        Assert.Equal(2, bonus.ActiveWeek);
        Assert.Equal(0, bonus.ActiveDay);
        Assert.Equal(7, bonus.DailyBonusDays.Count);
        Assert.All(bonus.DailyBonusDays, d => Assert.Equal(70, d.Rewards[DailyBonusRewardTypes.GUARANTEED].Single().Quantity));
    }

    [Fact]
    public void ACollectedBonusIsAskedForAgainOnceItsIntervalHasRunOut()
    {
        Harness.LoginAsGuest();
        var bonus = Harness.Get<DailyBonusModel>();
        Harness.RunUntil(() => bonus.HasBonusToCollect);
        bool collected = false;
        Harness.Get<ProgressiveBonusCollectedSignal>().AddOnce(r => collected = true);
        Harness.Get<CollectProgressiveBonusSignal>().Dispatch();
        Harness.RunUntil(() => collected);

        int replies = 0;
        Harness.Get<OnGetProgressiveBonusSignal>().AddListener(r => replies++);
        Harness.Get<LoadDailyBonusSignal>().Dispatch();
        Harness.RunUntil(() => replies == 1);
        Assert.False(bonus.HasBonusToCollect);

        // An hour a frame: the next check goes out a day after the bonus was collected, not before.
        EngineLoop.FrameTime = 3600;
        for (int i = 0; i < 22; i++) { EngineLoop.RunFrame(); System.Threading.Thread.Sleep(5); }
        Assert.Equal(1, replies);
        for (int i = 0; i < 3; i++) EngineLoop.RunFrame();
        EngineLoop.FrameTime = 1f / 60f;
        Harness.RunUntil(() => replies == 2);
    }

    /// <summary>The shop's filter bar (a toggle with its selector a filter type) and sorting dropdown, in the shop's scene.</summary>
    (Dictionary<FilterType, FilterSelectorController>, SortSelectorController) SupplyShopControls()
    {
        var shop = Harness.Get<GameObject>("ShopScene").transform;
        var bar = Child(shop, "Filters");
        var filters = Enum.GetValues<FilterType>().Where(t => t != FilterType.NONE)
            .ToDictionary(t => t, t => Harness.Supply<FilterSelectorController>(Child(bar.transform, t.ToString(), typeof(Toggle)), ("filterType", t)));
        Harness.Supply<FiltersController>(bar);
        return (filters, Harness.Supply<SortSelectorController>(Child(shop, "Sorting")));
    }

    static bool Locked(FilterSelectorController filter) => !filter.GetComponent<Toggle>().interactable;

    [Fact]
    public void TheShopOpensWithAllFiltersOnAndTakesAFilterAndASorting()
    {
        Harness.LoginAsGuest();
        var (filters, sorting) = SupplyShopControls();
        Harness.Get<ShowShopSignal>().Dispatch();
        var active = Harness.Get<FiltersModel>();
        Harness.RunUntil(() => active.Count == 5, 10);
        Assert.True(Harness.Get<ShopModel>().ShopWasSeenByPlayer);
        Assert.Contains(shown, w => w.Type == Window.SHOP && w.GameObject.activeSelf);

        filters[FilterType.OWNED].OnFilterSelected();
        Assert.DoesNotContain(FilterType.OWNED, active);
        filters[FilterType.OWNED].OnFilterSelected();
        Assert.Contains(FilterType.OWNED, active);
        sorting.OnSortingSelected((int)SortingType.NAME_DOWN);
        Assert.Equal(SortingType.NAME_DOWN, Harness.Get<SortingModel>().CurrentSorting);
    }

    [Fact]
    public void TheLastFilterLeftIsLockedUntilAnotherIsChosen()
    {
        Harness.LoginAsGuest();
        var (filters, _) = SupplyShopControls();
        Harness.Get<ShowShopSignal>().Dispatch();
        var active = Harness.Get<FiltersModel>();
        Harness.RunUntil(() => active.Count == 5, 10);

        foreach (var type in new[] { FilterType.OWNED, FilterType.NATIONAL, FilterType.EPIC })
            filters[type].OnFilterSelected();
        Assert.DoesNotContain(filters.Values, Locked);
        filters[FilterType.PRO].OnFilterSelected();
        Assert.Equal(new[] { FilterType.PROMO }, active);
        Assert.True(Locked(filters[FilterType.PROMO]));

        filters[FilterType.EPIC].OnFilterSelected();
        Assert.False(Locked(filters[FilterType.PROMO]));
        Harness.Get<FiltersClearSignal>().Dispatch();
        Assert.Empty(active);
    }

    [Fact]
    public void TheConfirmationDialogsYesSendsThePurchaseAndTheServersRefusalChangesNothing()
    {
        Harness.LoginAsGuest();
        Harness.SupplyModalWindows();
        // The server's config lists the store's products; the store's initialisation wrote their store price in.
        var listed = Harness.Get<ShopModel>().goldShopItemsModel.ShopItems;
        Assert.All(listed, item => Assert.NotNull(item.DisplayPrice));
        long chips = Inventory.InGameCurrency.Gamechips.Value, gold = Inventory.InGameCurrency.Gold.Value;
        (ShopItemBaseVO item, PurchasePlaces place) bought = default;
        bool replied = false, updated = false;
        Harness.Get<PerformInGamePurchaseSignal>().AddOnce((item, place) => bought = (item, place));
        Harness.Get<OnBuyItemMessageSignal>().AddOnce(_ => replied = true);
        Harness.Get<PlayerInfoUpdatedSignal>().AddOnce(() => updated = true);

        // The confirmation dialog's second button is its Yes.
        Harness.Get<ConfirmBuyInGameItemSignal>().Dispatch(listed[0].Id, PurchasePlaces.Shop);
        EngineLoop.RunFrame();
        Assert.Null(bought.item);
        shown.Last(w => w.Type == Window.MODAL).GameObject.GetComponentsInChildren<Button>().Last().onClick.Invoke();
        Assert.Equal((listed[0].Id, PurchasePlaces.Shop), (bought.item.Id, bought.place));
        // The reply is an error: the game's reply handler parses no player info from it.
        Harness.RunUntil(() => replied);
        EngineLoop.RunFrame();
        Assert.False(updated);
        Assert.Equal((chips, gold), (Inventory.InGameCurrency.Gamechips.Value, Inventory.InGameCurrency.Gold.Value));
    }

    /// <summary>The offer window and the object that shows it, as their prefabs hold them.</summary>
    void SupplyOfferWindows()
    {
        var window = Resources.Load<GameObject>("Prefabs/SpecialOffer/SpecialOfferWindow");
        Harness.Supply<SpecialOfferWindowController>(window, ("Background", Harness.Supply<RawImage>(new GameObject("Banner"))), ("BackButton", new GameObject("Back")));
        Harness.Supply<ShowSpecialOfferController>(Resources.Load<GameObject>("Prefabs/SpecialOffer/ShowSpecialOffer"));
    }

    /// <summary>Asks for offers as the results screen does; returns the offer window shown, or null.</summary>
    SpecialOfferWindowController NextOffer()
    {
        shown.Clear();
        Harness.Get<GetSpecialOfferSignal>().Dispatch();
        for (int i = 0; i < 300 && shown.Count == 0; i++) { EngineLoop.RunFrame(); System.Threading.Thread.Sleep(1); }
        EngineLoop.RunFrame();
        return shown.Select(w => w.GameObject.GetComponent<SpecialOfferWindowController>()).FirstOrDefault();
    }

    [Fact]
    public void OffersAreFetchedAndShownByPriorityAndEachActionRuns()
    {
        Harness.LoginAsGuest();
        SupplyOfferWindows();
        Assert.Equal(AppStates.MAIN_LOBBY, Harness.Get<AppStateModel>().FSM.CurrentState);
        var showed = Harness.Get<ShowedSpecialOffersModel>().Promotions;

        // The ads offer (priority 60) comes first: the ads stand-in has none ready, so it is only marked as shown.
        Assert.Null(NextOffer());
        Assert.Equal(new[] { 6 }, showed);

        // Then each by priority: a message, a link, an item given, an item bought from the billing stand-in
        // (which declines it), the shop; a click claims the offer, closes its window and runs its action.
        foreach (var id in new[] { 5, 4, 3, 2, 1 })
        {
            var offer = NextOffer();
            Assert.Equal(id, showed.Last());
            offer.OnClick();
        }
        Assert.Equal(ShopType.GAMECHIPS, Harness.Get<ShopStateModel>().GetShopState());
        Assert.True(Harness.Get<ShopModel>().ShopWasSeenByPlayer);
        Assert.Contains(shown, w => w.GameObject == Harness.Get<GameObject>("ShopScene"));

        // The claimed offers are not offered again; the ads one still is.
        showed.Clear();
        Assert.Null(NextOffer());
        Assert.Equal(new[] { 6 }, showed);
    }

    /// <summary>The profile window's parts: the model holder, the content switcher with its tabs' prefabs, one toggle a tab.</summary>
    (PlayerProfileModelController, Transform content, ToggleGroup tabs) SupplyProfileWindow()
    {
        var window = Harness.Get<GameObject>("PlayerProfile");
        var content = Child(window.transform, "Content", typeof(CanvasGroup));
        var tabs = Child(window.transform, "Tabs", typeof(ToggleGroup)).GetComponent<ToggleGroup>();
        foreach (var tab in Enum.GetNames(typeof(PROFIL_TAB_TYPE)))
            Child(tabs.transform, tab, typeof(Toggle)).GetComponent<Toggle>().group = tabs;
        GameObject Prefab(string name) => Resources.Load<GameObject>(ResourcePath.PLAYER_PROFILE + name);
        Harness.Supply<AnimationCanvasGroupController>(Prefab("Achievements"), ("CanvasGroupToAnimation", new List<CanvasGroup>()));
        Harness.Supply<AchievementsController>(Prefab("Achievements"), ("listScrollRect", new GameObject().AddComponent<ScrollRect>()), ("achievementsList", new GameObject()), ("topPanel", new GameObject()));
        var model = Harness.Supply<PlayerProfileModelController>(window);
        Harness.Supply<PlayerProfileChangeContent>(window, ("Model", model), ("Loading", Prefab("Loading")), ("MyCues", Prefab("MyCues")), ("Achievements", Prefab("Achievements")), ("Content", content));
        return (model, content.transform, tabs);
    }

    [Fact]
    public void OwnAndOpponentsProfilesLoadIntoTheWindowWithTheirTabs()
    {
        Harness.LoginAsGuest();
        var (profile, content, tabs) = SupplyProfileWindow();
        int me = Harness.Get<PlayerGamestateModel>().PlayerSocialModel.ID;

        // Own profile on the cues tab.
        Harness.Get<OpenPlayerProfileSignal>().Dispatch(me, PROFIL_TAB_TYPE.MyCues);
        Assert.Contains(shown, w => w.Type == Window.PLAYER_PROFILE);
        Harness.RunUntil(() => profile.PlayerProfileModel.Value != null && content.childCount == 1 && content.GetChild(0).name.StartsWith("MyCues"));
        Assert.True(profile.IsMyProfile);
        Assert.Equal(me, profile.PlayerProfileModel.Value.UserID);
        Assert.Null(profile.SecondaryPlayerProfileModel.Value);

        // An opponent's on the achievements tab: both profiles loaded, side by side for the comparison.
        Harness.Get<OpenPlayerProfileSignal>().Dispatch(9999, PROFIL_TAB_TYPE.Achievements);
        Harness.RunUntil(() => profile.PlayerProfileModel.Value.UserID == 9999 && profile.SecondaryPlayerProfileModel.Value != null
            && content.childCount == 1 && content.GetChild(0).GetComponent<AchievementsController>() != null);
        Assert.False(profile.IsMyProfile);
        Assert.Equal("Player9999", profile.PlayerProfileModel.Value.Nick);
        Assert.Equal(me, profile.SecondaryPlayerProfileModel.Value.UserID);
        Assert.Equal(0, profile.PlayerProfileModel.Value.gamesStatistics.GamesPlayed);
        Assert.True(tabs.transform.GetChild((int)PROFIL_TAB_TYPE.Achievements).GetComponent<Toggle>().isOn);
    }

    /// <summary>
    /// Opens the tutorial table as the lobby does, its prefab holding what the engine's would: the table's context
    /// view, physics initializer and updater, the named objects, the tutorial's factory and engine with the step
    /// indicators and fade overlay; then plays the ball spawner's part.
    /// </summary>
    (MVCSContext, TutorialFactory) OpenTutorial(int lastFinishedStep = -1)
    {
        for (TableContextView old; (old = UnityEngine.Object.FindObjectOfType<TableContextView>()) != null;) UnityEngine.Object.DestroyImmediate(old.gameObject);
        PlayerPrefs.SetInt("LastTutorialStep", lastFinishedStep);
        PlayerPrefs.DeleteKey("TutorialFinished");
        Harness.Get<Assets.Scripts.Billiards.Modules.Settings.SettingsModel>().SoundEnabled.Value = false;
        Harness.Get<Assets.Scripts.Billiards.Modules.Lobby.Models.ChooseLevelModel>().ActualLevel = Assets.Scripts.Billiards.Modules.Lobby.GameConfig.LevelType.Level1;
        var services = Resources.Load<GameObject>(ResourcePath.APPLICATION + "GlobalServices");
        Harness.Supply<SoundSystem>(services);
        GameObjectHelper.BindInstances(GameObjectHelper.InstantiateWithSubPrefabs(services, Harness.Get<IInjector>()));
        var prefab = Resources.Load<GameObject>("Prefabs/Table/Tutorial/TutorialTableScene");
        Harness.Supply<TableContextView>(prefab).TypeOfGame = TypeOfGame.TUTORIAL;
        Harness.Supply<InitializerSingelPlayer>(prefab);
        Harness.Supply<SimulationUpdater>(prefab);
        Child(prefab.transform, "Cue");
        Child(prefab.transform, "DragArea");
        var parts = Child(null, "TutorialParts");
        var indicators = Enumerable.Range(0, 5).Select(i => Child(parts.transform, "Step" + i, typeof(SpriteHierarchyTinter))).ToList();
        Child(indicators[2].transform, "Tap", typeof(TapIndicator), typeof(Collider));
        Child(parts.transform, "TapHere").transform.localPosition = TapHere;
        Child(null, "Camera", typeof(Camera)).transform.position = new Vector3(0, 0, -10);
        var factory = Harness.Supply<TutorialFactory>(prefab, ("TutorialEngine", Harness.Supply<TutorialEngine>(prefab)), ("fadeOverlay", Child(null, "Fade", typeof(Image)).GetComponent<Image>()),
            ("tutorialStepIndicators", indicators), ("thirdStepTappingPosition", GameObject.Find("TapHere").transform));
        Harness.Get<OpenTutorialSignal>().Dispatch();

        var table = (MVCSContext)UnityEngine.Object.FindObjectOfType<TableContextView>().context;
        var balls = table.injectionBinder.GetInstance<BallsCollection>("AllBalls");
        foreach (var model in table.injectionBinder.GetInstance<PhysicsEngine>().Balls)
        {
            var ball = new GameObject("Ball" + model.Id, typeof(CircleCollider2D)).AddComponent<BallController>();
            new GameObject("Mesh").transform.SetParent(ball.transform, false);
            typeof(BallController).GetField("toRotate", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ball, ball.transform.GetChild(0).gameObject);
            table.injectionBinder.injector.Inject(ball);
            ball.Model = model;
            balls.AddBall(ball);
        }
        return (table, UnityEngine.Object.FindObjectOfType<TutorialFactory>());
    }

    static T In<T>(MVCSContext table) => table.injectionBinder.GetInstance<T>();

    static readonly Vector3 TapHere = new Vector3(3, 2, 0);

    /// <summary>A finger put down on (or lifted from) the world point as the scene's camera sees it, for a frame.</summary>
    static void Touch(bool down, Vector3 at)
    {
        float unit = Screen.height / (2f * Camera.main.orthographicSize);
        Input.SetMouse(down, new Vector3(Screen.width / 2f + at.x * unit, Screen.height / 2f + at.y * unit));
        EngineLoop.RunFrame();
    }

    /// <summary>The ghost ball touching the ball, as the aiming's ghost ball reports it.</summary>
    static void AimAt(MVCSContext table, int ball)
    {
        object hit = new RaycastHit2D();
        typeof(RaycastHit2D).GetProperty("collider").SetValue(hit, GameObject.Find("Ball" + ball).GetComponent<CircleCollider2D>());
        In<GhostBallCollidedSignal>(table).Dispatch(null, (RaycastHit2D)hit);
    }

    [Fact]
    public void TheTutorialStartsAtItsFirstStepOnceItsTableHasStarted()
    {
        Harness.LoginAsGuest();
        var started = new List<int>();
        var (table, _) = OpenTutorial();
        In<TutorialStartedSignal>(table).AddListener(started.Add);
        var tutorial = In<ITableTutorialModel>(table);
        Harness.RunUntil(() => tutorial.TutorialStep.Value == 0, 30);
        Assert.Equal(8, tutorial.CurrentBallToPot);
        Assert.Equal(new[] { 0 }, started);
        Assert.True(Harness.Get<AppTutorialModel>().TutorialReady);
        Assert.NotNull(GameObject.Find("Step0"));
    }

    [Fact]
    public void TheAimingStepEndsWhenTheFingerIsLiftedAimedAtTheBallAndTheNextStepBegins()
    {
        Harness.LoginAsGuest();
        var ended = new List<int>();
        var (table, _) = OpenTutorial();
        In<TutorialStepEndedSignal>(table).AddListener(ended.Add);
        var tutorial = In<ITableTutorialModel>(table);
        Harness.RunUntil(() => tutorial.TutorialStep.Value == 0, 30);

        // Aim at the ball and let go; the overlay fades out and the next step sets its table up.
        Touch(true, Vector3.zero);
        AimAt(table, 8);
        for (int i = 0; i < 10; i++) EngineLoop.RunFrame();
        Touch(false, Vector3.zero);
        Harness.RunUntil(() => tutorial.TutorialStep.Value == 1, 120);
        Assert.Equal(new[] { 0 }, ended);
        Assert.Equal(0, Harness.Get<AppTutorialModel>().LastFinishedStep);
        Assert.Null(GameObject.Find("Step0"));
    }

    [Fact]
    public void ThePottingStepEndsWithTheBallPottedAndTheOverlayFadesToBlackAndBack()
    {
        Harness.LoginAsGuest();
        var ended = new List<int>();
        // Resumed after the aiming step, as the tutorial's factory resumes it.
        var (table, _) = OpenTutorial(lastFinishedStep: 0);
        In<TutorialStepEndedSignal>(table).AddListener(ended.Add);
        var tutorial = In<ITableTutorialModel>(table);
        var fade = GameObject.Find("Fade").GetComponent<Image>();
        Harness.RunUntil(() => tutorial.TutorialStep.Value == 1 && tutorial.CurrentBallToPot == 8, 120);

        // A shot pots the ball; the power-ups step then waits for its tap.
        Shoot(table, 8, 0.6);
        Harness.RunUntil(() => ended.Count == 1, 2000);
        Assert.Equal(new[] { 1 }, ended);
        Assert.Equal(2, tutorial.TutorialStep.Value);
        Assert.NotNull(GameObject.Find("Step2"));
        // The overlay faded to black at the end of the step, then fades in again and goes off.
        Assert.Equal(1f, fade.color.a);
        Harness.RunUntil(() => !fade.gameObject.activeSelf, 60);
        Assert.Equal(0f, fade.color.a);
    }

    [Fact]
    public void TheTapStepMovesTheHandToTheTappingSpotWhereOnlyATapBegunOnItCounts()
    {
        Harness.LoginAsGuest();
        var ended = new List<int>();
        // Resumed after the potting step.
        var (table, _) = OpenTutorial(lastFinishedStep: 1);
        In<TutorialStepEndedSignal>(table).AddListener(ended.Add);
        var fade = GameObject.Find("Fade");
        Harness.RunUntil(() => In<ITableTutorialModel>(table).TutorialStep.Value == 2 && !fade.activeSelf, 120);

        // A tap on the hand moves it to the tapping spot, where only a tap begun on it counts.
        var hand = GameObject.Find("Tap").transform;
        Touch(true, hand.position);
        Touch(false, hand.position);
        Harness.RunUntil(() => Vector3.Distance(hand.position, TapHere) < 1e-3f, 120);
        Touch(true, Vector3.zero);
        Touch(false, TapHere);
        Assert.NotNull(GameObject.Find("Step2"));
        Touch(true, TapHere);
        Touch(false, TapHere);
        Assert.Null(GameObject.Find("Step2"));
        Harness.RunUntil(() => ended.Count == 1, 60);
        Assert.Equal(new[] { 2 }, ended);
    }

    [Fact]
    public void TheTutorialEndsOnceNoStepIsLeft()
    {
        Harness.LoginAsGuest();
        bool over = false;
        // Resumed after the last step.
        var (table, _) = OpenTutorial(lastFinishedStep: 3);
        In<TutorialEndedSignal>(table).AddListener(() => over = true);
        Harness.RunUntil(() => over, 30);
    }

    /// <summary>A shot at the ball (or straight away from it), as the cue makes it.</summary>
    static void Shoot(MVCSContext table, int ball, double force, bool away = false)
    {
        var physics = In<PhysicsEngine>(table);
        var (white, target) = (physics.Balls[0], physics.Balls[ball]);
        var cue = In<GameplayCueModel>(table);
        cue.Alpha = -Math.Atan2(target.Y - white.Y, target.X - white.X) + (away ? Math.PI : 0);
        cue.Force.Value = force;
        In<MakeShootSignal>(table).Dispatch();
        In<AfterShootSignal>(table).Dispatch();
        physics.SimRate = 20000;
    }

    [Fact]
    public void EveryThirdFailedTryOfAStepSignalsTheTutorialIsFailing()
    {
        Harness.LoginAsGuest();
        var (table, _) = OpenTutorial();
        var tutorial = In<ITableTutorialModel>(table);
        Harness.RunUntil(() => tutorial.CurrentBallToPot == 8, 30);
        int failing = 0, tries = 0;
        In<TutorialFailingSignal>(table).AddListener(() => failing++);
        In<SimulationStopSignal>(table).AddListener(() => tries++);

        // Shooting before aiming fails the aiming step, which starts over; the third time, the tutorial is failing.
        for (int shot = 1; shot <= 3; shot++)
        {
            Assert.Equal(0, failing);
            Harness.RunUntil(() => In<TableModel>(table).TableState == TableStates.Move, 300);
            Shoot(table, 8, 0.2, away: true);
            Harness.RunUntil(() => tries == shot, 2000);
            EngineLoop.RunFrame();
        }
        Assert.Equal(1, failing);
        Assert.Equal(0, tutorial.TutorialStep.Value);
        Assert.Equal(8, tutorial.CurrentBallToPot);
    }
}
