/*
 * Builds a fresh game and logged-in guest for each scenario, fills the blank prefabs that scenario
 * needs, dispatches the feature's signal, steps the engine, then asserts on the windows shown and
 * on the player model. Start fills the loading, pool, sound and modal prefabs before
 * Harness.StartGame, waits for the loading to finish, logs in, and only then begins collecting
 * shown windows, so shown.Last() is a window opened by the scenario itself. Prefab and Asset give
 * a loaded prefab its components once per test by recording it in the shared static filled set.
 * Dispose strips those prefabs back to their Transform and clears the set, so the next test fills
 * them again. A prefab has to be filled before the signal that instantiates it is dispatched,
 * because the copy takes whatever the prefab holds at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.Scripts.ActionPool.ChooseCollectible;
using Assets.Scripts.ActionPool.ChooseCollectible.Generators;
using Assets.Scripts.ActionPool.ChooseCollectible.Items;
using Assets.Scripts.ActionPool.Collectible;
using Assets.Scripts.ActionPool.Collectible.Models;
using Assets.Scripts.ActionPool.Currency;
using Assets.Scripts.ActionPool.Currency.CurrencyWindow;
using Assets.Scripts.ActionPool.Currency.Signals;
using Assets.Scripts.ActionPool.Gacha;
using Assets.Scripts.ActionPool.PowerUp;
using Assets.Scripts.ActionPool.PowerUp.Controllers;
using Assets.Scripts.ActionPool.PowerUp.Initializers;
using Assets.Scripts.ActionPool.PowerUp.Model;
using Assets.Scripts.ActionPool.PowerUp.Signals;
using Assets.Scripts.ActionPool.PreMatching;
using Assets.Scripts.ActionPool.PreMatching.Signals;
using Assets.Scripts.ActionPool.ResultsScreen;
using Assets.Scripts.ActionPool.WelcomeScreen;
using Assets.Scripts.Billiards.App;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.Lobby;
using Assets.Scripts.Billiards.Modules.Lobby.GameConfig;
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Billiards.Modules.Table;
using Assets.Scripts.Billiards.Modules.Table.Context;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using strange.extensions.context.impl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace GameTests;

/// <summary>
/// Collectibles, currency, gacha, power-up slots, pre-matching, results screen and welcome screen, each
/// through the context as the start builds it and the game server stand-in. The prefabs are blank here, so
/// each test gives a prefab the components it would hold, and takes them off again afterwards.
/// </summary>
public class FeaturesTests : IDisposable
{
    /// <summary>
    /// Prefabs given components since the last Dispose. It is static because xUnit builds a new
    /// FeaturesTests instance for each test, and that instance's Dispose must reach what the
    /// helpers filled. HashSet.Add returning false for a prefab already present is what stops a
    /// second fill.
    /// </summary>
    static readonly HashSet<GameObject> filled = new HashSet<GameObject>();

    /// <summary>
    /// xUnit calls this after every test, so each test starts from blank prefabs.
    /// Harness.TakeOffSupplied runs before the components are destroyed below.
    /// </summary>
    public void Dispose()
    {
        Harness.TakeOffSupplied();
        // The Transform is skipped because Unity cannot remove it from its GameObject.
        // Concat<UnityEngine.Object> lets components and child game objects be destroyed in one
        // pass. ToList fixes each prefab's list before any DestroyImmediate, since the children
        // are read by index and destroying one would shift the indices of the rest.
        foreach (var o in filled.SelectMany(p => p.GetComponents<Component>().Where(c => !(c is Transform)).Concat<UnityEngine.Object>(
            Enumerable.Range(0, p.transform.childCount).Select(i => p.transform.GetChild(i).gameObject)).ToList())) UnityEngine.Object.DestroyImmediate(o);
        // Emptying the set makes the next Prefab call on the same asset run its fill again on the
        // now blank prefab.
        filled.Clear();
    }

    /// <summary>The prefab as the code loads it, given its components once per test.</summary>
    static GameObject Prefab(UnityEngine.Object loaded, Action<GameObject> fill)
    {
        // Add is true only on the first sighting since the last Dispose. So when CollectibleItem
        // is reached from more than one fill, or a helper is called twice, the components are
        // added once rather than duplicated.
        if (filled.Add((GameObject)loaded)) fill((GameObject)loaded);
        return (GameObject)loaded;
    }

    /// <summary>A test-made prefab (a blank asset).</summary>
    static GameObject Asset(string name, Action<GameObject> fill) => Prefab(Resources.Load("FeaturesTests/" + name), fill);

    /// <summary>
    /// worldPositionStays is false, so the child keeps an identity local transform under its
    /// parent. It returns the child so callers can chain. The CurrencyPanel fill uses
    /// .transform.parent.gameObject to get back to the asset root.
    /// </summary>
    static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        foreach (var t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>The descendant at the path of child names.</summary>
    static GameObject Find(GameObject root, string path)
    {
        // Each path segment is matched against direct children only, one level at a time. For
        // example, "View/Panels" goes root→View→Panels. First throws when a name is missing, so a
        // layout mismatch fails the test at this call. With duplicate names, the earliest sibling
        // wins.
        foreach (var name in path.Split('/'))
            root = Enumerable.Range(0, root.transform.childCount).Select(i => root.transform.GetChild(i).gameObject).First(c => c.name == name);
        return root;
    }

    /// <summary>
    /// Unity's GetComponent returns null when the object has no T, so a wrong path element throws
    /// in Find, while a wrong component type only yields null.
    /// </summary>
    static T Find<T>(GameObject root, string path) => Find(root, path).GetComponent<T>();

    /// <summary>A component with its serialized fields set, as the editor would.</summary>
    static T Add<T>(GameObject go, params (string, object)[] fields) where T : Component => Harness.Supply<T>(go, fields);

    /// <summary>
    /// Read through the Harness on every access, so after Start these always reflect the current
    /// game's model. Crystals is read from the Gold value and Hearts from the Hearts value.
    /// </summary>
    static PlayerGamestateModel Player => Harness.Get<PlayerGamestateModel>();
    static long Crystals => Player.PlayerInventoryModel.InGameCurrency.Gold.Value;
    static long Hearts => Player.PlayerInventoryModel.InGameCurrency.Hearts.Value;

    /// <summary>
    /// A fresh game with a logged-in guest; the windows it shows are collected. The loading screen's
    /// preloader creates the global services (pools, sounds) and the sounds' holder.
    /// </summary>
    static List<GameObject> Start()
    {
        // The preloader's loaderGameObject is the prefab itself, and its bar and text components
        // are added to the same object.
        Prefab(Resources.Load<GameObject>("Prefabs/AssetManager/LoadingScreen"), p => Add<AssetPreloader>(p, ("loaderGameObject", p),
            ("loadingBar", p.AddComponent<Image>()), ("loadingText", p.AddComponent<VocabularyTextSetter>())));
        // An empty ModalWindowConstructor is all the modal window prefab gets here.
        Prefab(Resources.Load<GameObject>(ResourcePath.MODAL_WINDOW), p => p.AddComponent<ModalWindowConstructor>());
        // The filled Pool prefab is kept because GlobalServices' PoolGlobal uses it as
        // basePoolPrefab. For that reason this fill must come before the next one.
        var pool = Prefab(Resources.Load<GameObject>(ResourcePath.APPLICATION + "Pool"), p => Add<Pool>(p, ("pooledObjectsHolder", p)));
        Prefab(Resources.Load<GameObject>(ResourcePath.APPLICATION + "GlobalServices"), p =>
        {
            Add<PoolGlobal>(p, ("poolDefinitions", new PoolGlobalDefinition[0]), ("basePoolPrefab", pool));
            p.AddComponent<SoundSystem>();
        });
        // Each sound is loaded by name from Resources/Sounds and stored as a UnityEngine.Object in
        // the holder's Sounds list.
        Prefab(Resources.Load("Prefabs/AssetManager/AssetsHolder"), p => Add<AssetPreloadHolder>(p, ("Sounds", new[] { "click", "wrong", "tc_jingle1",
            "tc_jingle5", "tc_window_whoosh1", "game_win" }.Select(n => (UnityEngine.Object)Resources.Load<AudioClip>("Sounds/" + n)).ToList())));
        // The finish listener is added after StartGame returns, and RunUntil then steps the engine
        // until that signal fires.
        Harness.StartGame();
        bool loaded = false;
        Harness.Get<LoadingFinishedSignal>().AddListener(() => loaded = true);
        Harness.RunUntil(() => loaded);
        Harness.LoginAsGuest();
        // The window listener is attached after login, so windows opened while loading or logging
        // in are not collected.
        var shown = new List<GameObject>();
        Harness.Get<ShowWindowSignal>().AddListener(vo => shown.Add(vo.GameObject));
        return shown;
    }

    /// <summary>The event system's selected object: the last one clicked, or none.</summary>
    static void Select(GameObject selected)
    {
        // An EventSystem is created only when none is current, so repeated calls reuse the same
        // one.
        EventSystem.current ??= new GameObject("EventSystem").AddComponent<EventSystem>();
        // The property is set directly through reflection rather than through
        // SetSelectedGameObject. Null is allowed and leaves nothing selected.
        typeof(EventSystem).GetProperty("currentSelectedGameObject").SetValue(EventSystem.current, selected);
    }

    /// <summary>A click as the event system delivers it: the button becomes the selected object first.</summary>
    static void Click(GameObject button)
    {
        // Selecting first means handlers that read currentSelectedGameObject during the click see
        // this button, as they would with a real pointer click.
        Select(button);
        // No pointer event data is passed to the click.
        button.GetComponent<Button>().OnPointerClick(null);
    }

    /// <summary>A shop item of the choose-collectible grid: its model, icon, price click, selected and new marks.</summary>
    static GameObject CollectibleItem() => Asset("CollectibleItem", a =>
    {
        // A single model controller is shared by the click, icon, active-mark and new-mark
        // controllers, so one model value drives every part of the item.
        var model = a.AddComponent<CollectibleItemModelController>();
        // The Button on the root is what the tests invoke onClick on, or pass to Click.
        a.AddComponent<Button>();
        Add<ChooseCollectibleClickController>(a, ("ModelController", model));
        var icon = Child(a, "Icon", typeof(Image));
        Add<CollectibleItemIconController>(icon, ("Icon", icon.GetComponent<Image>()), ("ModelController", model));
        // The "Selected" child is the view the active controller toggles; tests read its
        // activeSelf.
        Add<ChooseCollectibleActiveController>(a, ("ModelController", model), ("View", Child(a, "Selected")));
        var fresh = Child(a, "New");
        // The new mark's icon sits one level down, under the "New" child.
        Add<CollectibleItemNewIconController>(fresh, ("ModelController", model), ("View", Child(fresh, "Icon")));
    });

    [Fact]
    public void Collectibles_ParsedFromServer_CueBoughtAndEquippedInChooseCollectibleWindow()
    {
        // Clearing the saved list before Start means UsedCollectibles begins with cue_0 used and
        // cue_1 not. It also means the later check on the saved string can only see this test's
        // save.
        PlayerPrefs.SetString("SaveUsedCollectibles", "");
        var shown = Start();
        Prefab(Resources.Load("Prefabs/ActionPool/ChooseCollectible/ChooseCollectibleWindow"), p =>
        {
            p.AddComponent<ChooseCollectibleWindowController>();
            // Four tabs, each with a Background child. The query is lazy and is enumerated exactly
            // once, by ToList on the next line. A second enumeration would create another set of
            // tab children.
            var tabs = Enumerable.Range(0, 4).Select(i => Child(p, "Tab" + i)).Select(t => Add<ChooseCollectibleTabController>(t, ("Background", Child(t, "Background"))));
            Add<ChooseCollectibleTabsController>(p, ("Controllers", tabs.ToList()));
            // Both generators and the grid controller live on "Content", which becomes the grid
            // whose children the test counts.
            var content = Child(p, "Content", typeof(GridLayoutGroup), typeof(ChooseCollectibleItemGenerator));
            var item = CollectibleItem();
            // The same CollectibleItem asset serves as the item prefab for frames, avatars, balls
            // and cues. The currency generator gets an empty item list.
            Add<ChooseCollectibleChangeItems>(content, ("CollectibleItemGenerator", content.GetComponent<ChooseCollectibleItemGenerator>()),
                ("CurrencyItemGenerator", Add<ChooseCollectibleCurrencyItemGenerator>(content, ("Items", new List<CurrencyItem>()))),
                ("scrollRect", p.AddComponent<ScrollRect>()), ("AvatarFrameItem", item), ("AvatarViewItem", item), ("BallViewItem", item), ("CueViewItem", item));
            content.AddComponent<ItemsGridController>();
        });
        var config = Harness.Get<ConfigModel>();
        var used = Harness.Get<UsedCollectibles>();
        // These values come from the config parsed at start: four cues in this order, priced 0,
        // 200, 30 and 0.
        Assert.Equal(new[] { "cue_0", "cue_1", "cue_2", "cue_3" }, config.CueView.Select(c => c.id));
        Assert.Equal(new[] { 0, 200, 30, 0 }, config.CueView.Select(c => c.price));
        Assert.Equal(CollectibleType.AVATAR_FRAME, config.AvatarFrames[0].Type);
        Assert.Equal("cue_0", Player.ActiveCollectible.ActiveCue.Value);
        Assert.True(used.IsUsed("cue_0") && !used.IsUsed("cue_1"));
        // Three frames let the window be instantiated and its controllers started before it is
        // read as the last shown window.
        Harness.Get<ShowChooseCollectibleSignal>().Dispatch();
        EngineLoop.RunFrames(3);
        var window = shown.Last();
        var tabsController = window.GetComponent<ChooseCollectibleTabsController>();
        // The window opens on the currency tab. Switching passes the enum's integer value.
        Assert.Equal(ChooseCollectibleTab.CURRENCY, tabsController.activeTab);
        tabsController.ActiveTab((int)ChooseCollectibleTab.CUES);
        EngineLoop.RunFrames(2);
        var grid = Find(window, "Content");
        GameObject Item(string id) => grid.GetComponentsInChildren<CollectibleItemModelController>().Single(m => m.Model.Value.id == id).gameObject;
        // One child per cue, in config order, so child 0 is cue_0.
        Assert.Equal(4, grid.transform.childCount);
        Assert.Equal("cue_0", grid.transform.GetChild(0).GetComponent<CollectibleItemModelController>().Model.Value.id);
        Assert.True(Find(Item("cue_0"), "Selected").activeSelf);
        // After the switch, Tab1's background is inactive.
        Assert.False(Find(window, "Tab1/Background").activeSelf);
        // Not owned: the click buys it; owned: the click equips it.
        var coins = Player.PlayerInventoryModel.InGameCurrency.Gamechips.Value;
        Item("cue_1").GetComponent<Button>().onClick.Invoke();
        // The purchase completes only when the server's reply adds cue_1 to the owned table items.
        Harness.RunUntil(() => Player.PlayerInventoryModel.TableItems.Value.Any(i => i.id == "cue_1"));
        Assert.Equal(coins - 200, Player.PlayerInventoryModel.InGameCurrency.Gamechips.Value);
        // The same click, now on an owned cue, equips it instead of buying it.
        Item("cue_1").GetComponent<Button>().onClick.Invoke();
        Harness.RunUntil(() => Player.ActiveCollectible.ActiveCue.Value == "cue_1");
        Assert.True(Find(Item("cue_1"), "Selected").activeSelf);
        Assert.False(Find(Item("cue_0"), "Selected").activeSelf);
        // The used ones are saved when the saver goes.
        var saver = new GameObject("Saver").AddComponent<SaveUsedCollectible>();
        EngineLoop.RunFrame();
        UnityEngine.Object.DestroyImmediate(saver.gameObject);
        Assert.Contains("cue_1", PlayerPrefs.GetString("SaveUsedCollectibles").Split(';'));
    }

    /// <summary>The currency window with its view and panel prefabs.</summary>
    static void CurrencyWindow() => Prefab(Resources.Load("Prefabs/ActionPool/Currency/CurrencyWindow"), p =>
    {
        // The panel asset's child holds the Image, Button and CurrencyButton. The chained parent
        // lookup returns the asset root, which gets the CurrencyPanel.
        var panel = Asset("CurrencyPanel", a => Child(a, "Button", typeof(Image), typeof(Button), typeof(CurrencyButton)).transform.parent.gameObject.AddComponent<CurrencyPanel>());
        var graphic = Asset("CurrencyGraphicPanel", a => a.AddComponent<CurrencyPanel>());
        var view = Child(p, "View");
        // "panelsContainter" is the serialized field's name as it stands. Panels are created under
        // View/Panels, where the tests count them.
        Add<CurrencyWindowController>(p, ("panelPrefab", panel), ("graphicPanelPrefab", graphic), ("view", view.transform), ("panelsContainter", Child(view, "Panels").transform));
    });

    [Fact]
    public void Currency_WindowForHearts_ConversionThroughServerUpdatesBalancesAndResetsCache()
    {
        var shown = Start();
        CurrencyWindow();
        // Balances are captured after Start so the asserts measure only the conversion's change.
        var (crystals, hearts) = (Crystals, Hearts);
        var manager = Harness.Get<OfferCurrencyWindowManager>();
        // The manager passed with the signal decides which window info is shown, and it records
        // the opened window as activeWindow.
        Harness.Get<OpenCurrencyWindowSignal>().Dispatch(CurrencyType.HEARTS, manager);
        EngineLoop.RunFrame();
        var window = shown.Last();
        Assert.Same(manager.activeWindow, window);
        var info = manager.GetWindowInfoToDisplay(CurrencyType.HEARTS);
        Assert.Equal("IDS_GET_HEARTS", info.titleIDS);
        var panels = Find(window, "View/Panels").transform;
        // One panel child is created for each entry in the window info's panelsInfos.
        Assert.Equal(info.panelsInfos.Length, panels.childCount);
        // Without an ad ready, the last panel sells a heart for crystals: half the crystals, at most 10.
        Assert.Equal("x10", info.panelsInfos.Last().buttonInfo.label);
        // The last panel's button sends the crystals-for-heart conversion. The heart arrives only
        // with the server's reply, hence the RunUntil.
        panels.GetChild(panels.childCount - 1).GetComponentInChildren<Button>().onClick.Invoke();
        Harness.RunUntil(() => Hearts == hearts + 1);
        Assert.Equal(crystals - 10, Crystals);
        // After a conversion result, the manager builds a new window info instead of returning the
        // one it returned before.
        Assert.NotSame(info, manager.GetWindowInfoToDisplay(CurrencyType.HEARTS));
    }

    [Fact]
    public void Currency_ConversionRefused_BalancesKeptAndCacheStillReset()
    {
        Start();
        var manager = Harness.Get<OfferCurrencyWindowManager>();
        var info = manager.GetWindowInfoToDisplay(CurrencyType.HEARTS);
        var (crystals, hearts) = (Crystals, Hearts);
        var results = new List<string>();
        Harness.Get<OnCurrencyConvertResultSignal>().AddListener(results.Add);
        // Asking for one crystal more than the player holds makes the conversion fail, and exactly
        // one result string is dispatched.
        Harness.Get<CurrencyService>().ConvertCurrency(CurrencyType.CRYSTALS, (int)crystals + 1, CurrencyType.HEARTS, 1);
        Harness.RunUntil(() => results.Count == 1);
        // The extra frame lets the result's listeners run before balances and the cached info are
        // checked.
        EngineLoop.RunFrame();
        Assert.Equal((crystals, hearts), (Crystals, Hearts));
        Assert.NotSame(info, manager.GetWindowInfoToDisplay(CurrencyType.HEARTS));
    }

    [Fact]
    public void Currency_NotEnoughHeartsWindow_GoesToPreMatchingOnlyWhenTheHeartsCoverTheTable()
    {
        Start();
        CurrencyWindow();
        // Level1 is chosen so that entering the table costs a heart.
        Harness.Get<ChooseLevelModel>().ActualLevel = LevelType.Level1;
        bool preMatching = false;
        Harness.Get<OpenPreMatchingWindowSignal>().AddListener(() => preMatching = true);
        Harness.Get<OpenCurrencyWindowSignal>().Dispatch(CurrencyType.HEARTS, Harness.Get<NotEnoughCurrencyWindowManager>());
        EngineLoop.RunFrame();
        // The hearts go for crystals: the player info reloads without the table's heart.
        var currency = Harness.Get<CurrencyService>();
        // All hearts are given for a single crystal, leaving zero hearts.
        currency.ConvertCurrency(CurrencyType.HEARTS, (int)Hearts, CurrencyType.CRYSTALS, 1);
        Harness.RunUntil(() => Hearts == 0);
        EngineLoop.RunFrame();
        // With no hearts left, the reloaded player info must not continue to pre-matching.
        Assert.False(preMatching);
        // A heart bought for crystals covers it.
        currency.ConvertCurrency(CurrencyType.CRYSTALS, 10, CurrencyType.HEARTS, 1);
        Harness.RunUntil(() => preMatching);
        Assert.Equal(1, Hearts);
    }

    [Fact]
    public void Currency_NotEnoughCoinsWindow_OpensWithNothingSelectedAndItsLastPanelPlaysAnyway()
    {
        var shown = Start();
        CurrencyWindow();
        bool preMatching = false;
        Harness.Get<OpenPreMatchingWindowSignal>().AddListener(() => preMatching = true);
        // Nothing is selected when this window opens.
        Select(null);
        var manager = Harness.Get<NotEnoughCurrencyWindowManager>();
        Harness.Get<OpenCurrencyWindowSignal>().Dispatch(CurrencyType.COINS, manager);
        EngineLoop.RunFrame();
        Assert.Same(manager.activeWindow, shown.Last());
        var panels = Find(shown.Last(), "View/Panels").transform;
        panels.GetChild(panels.childCount - 1).GetComponentInChildren<Button>().onClick.Invoke();
        // Checked straight after the invoke, with no frames run, so the last panel opens
        // pre-matching synchronously.
        Assert.True(preMatching);
    }

    /// <summary>The shop's button that buys the given gacha box, with its price.</summary>
    static (Button, Text) BoxButton(int boxId)
    {
        // A scene object rather than a prefab, built fresh on each call. The Price child's
        // GachaInfoLoader writes the box's price into the label during the frame run below.
        var go = new GameObject("BuyGachaBox" + boxId, typeof(Button));
        Add<BuyGachaBoxButton>(go, ("boxId", boxId));
        var price = Child(go, "Price");
        var label = Child(price, "Label", typeof(Text)).GetComponent<Text>();
        Add<GachaInfoLoader>(price, ("priceLabel", label), ("id", boxId));
        EngineLoop.RunFrame();
        return (go.GetComponent<Button>(), label);
    }

    /// <summary>Presses the shop's button for the first box, the loot box window's prefab holding its box; returns the button.</summary>
    static Button PressFirstBoxButton()
    {
        Prefab(Resources.Load<GameObject>("Prefabs/ActionPool/LootBox/LootBoxWindow"), p =>
        {
            var box = Child(p, "Box", typeof(Button), typeof(Image), typeof(Animation), typeof(AudioSource));
            Add<LootBoxUpdateTexture>(box, ("renderersToUpdate", new MeshRenderer[0]));
            Add<LootBoxSpawn>(box, ("holder", Child(box, "Holder")));
            // LootBoxController is obtained by name from LootBoxSpawn's assembly and supplied
            // through the Type overload, with its itemHolder set to a new child.
            Harness.Supply(box, typeof(LootBoxSpawn).Assembly.GetType("Assets.Scripts.ActionPool.Gacha.LootBoxController"), ("itemHolder", Child(box, "ItemHolder")));
        });
        var (button, _) = BoxButton(1);
        while (GameObject.Find("LootBoxWindow(Clone)") is GameObject old) UnityEngine.Object.DestroyImmediate(old);
        // The press is made directly on the component, not through the Button's onClick.
        button.GetComponent<BuyGachaBoxButton>().ButtonPressed();
        return button;
    }

    [Fact]
    public void Gacha_BoxBoughtThroughServer_ItemsWonOwnedAndInTheLootBox()
    {
        Start();
        var crystals = Crystals;
        var owned = Player.PlayerInventoryModel.TableItems.Value.Count;
        var button = PressFirstBoxButton();
        // The button is disabled while the purchase is pending and enabled again by the reply. Box
        // 1 costs 20 crystals and yields two table items.
        Assert.False(button.interactable);
        Harness.RunUntil(() => button.interactable);
        Assert.Equal(crystals - 20, Crystals);
        Assert.Equal(owned + 2, Player.PlayerInventoryModel.TableItems.Value.Count);
        EngineLoop.RunFrame();
        // One frame after the reply, the window's box holds the two won items waiting to be
        // spawned, each already owned.
        var spawn = Find(GameObject.Find("LootBoxWindow(Clone)"), "Box").GetComponent<LootBoxSpawn>();
        Assert.Equal(2, spawn.ItemsToSpawn.Count);
        Assert.All(spawn.ItemsToSpawn, i => Assert.Contains(Player.PlayerInventoryModel.TableItems.Value, t => t.id == i.id));
    }

    [Fact]
    public void Gacha_LootBoxOpened_EachClickShowsTheNextItemThenTheBoxFadesOut()
    {
        Start();
        PressFirstBoxButton();
        // The window appears only after the purchase reply, so it is waited for before its box is
        // read.
        Harness.RunUntil(() => GameObject.Find("LootBoxWindow(Clone)") != null);
        EngineLoop.RunFrame();
        var box = Find(GameObject.Find("LootBoxWindow(Clone)"), "Box");
        // The box's open animation spawns the items (an animation event); each click then shows the next one.
        var item = new GameObject("Item");
        Child(item, "Icon", typeof(Image));
        Child(item, "Quantity", typeof(Text));
        // Called directly in place of the open animation's event, it puts one copy per won item
        // under Holder, so two here.
        box.GetComponent<LootBoxSpawn>().SpawnItems(item);
        Assert.Equal(2, Find(box, "Holder").transform.childCount);
        var shownItem = Find(box, "ItemHolder").transform;
        // Each click moves the next item from Holder to ItemHolder. The 40 frames let an item's
        // show finish before the following click.
        box.GetComponent<Button>().onClick.Invoke();
        Harness.RunUntil(() => shownItem.childCount == 1, 300);
        EngineLoop.RunFrames(40);
        box.GetComponent<Button>().onClick.Invoke();
        // After the second click, Holder is empty and ItemHolder still holds one item, so the
        // earlier item has left it.
        Harness.RunUntil(() => shownItem.childCount == 1 && Find(box, "Holder").transform.childCount == 0, 60);
        // The click after the last item fades the box out.
        EngineLoop.RunFrames(40);
        box.GetComponent<Button>().onClick.Invoke();
        // Unity's overloaded == makes the destroyed box compare equal to null.
        Harness.RunUntil(() => box == null, 60);
    }

    [Fact]
    public void Gacha_UnaffordableBox_ErrorReplyReenablesButtonAndRedsPriceAndOpensNoBox()
    {
        Start();
        // Box 2's button is built first so its price label is loaded. Box 1's purchase then spends
        // 20 crystals before box 2 is tried.
        var (button, price) = BoxButton(2);
        var first = PressFirstBoxButton();
        Harness.RunUntil(() => first.interactable);
        EngineLoop.RunFrame();
        while (GameObject.Find("LootBoxWindow(Clone)") is GameObject old) UnityEngine.Object.DestroyImmediate(old);
        button.GetComponent<BuyGachaBoxButton>().ButtonPressed();
        Harness.RunUntil(() => button.interactable);
        // The error reply turns the price label red, showing box 2's price of 50, and re-enables
        // the button.
        Assert.Equal(("50", Color.red), (price.text, price.color));
        EngineLoop.RunFrame();
        Assert.Null(GameObject.Find("LootBoxWindow(Clone)"));
    }

    [Fact]
    public void PowerUpSlots_InitialisedFromPlayersPowerUps_OneChosenForASlot()
    {
        var shown = Start();
        // The slot controller type is obtained by name through reflection, added to each power-up
        // by Type and invoked through reflection below.
        var slotController = typeof(PowerUpSlotsManager).Assembly.GetType("Assets.Scripts.ActionPool.PowerUp.Controllers.PowerUpSlotController");
        Prefab(Resources.Load("Prefabs/ActionPool/ChoosePowerUp/ChoosePowerUpWindow"), p =>
        {
            // Three slot groups, one per category id 0 to 2, each with two power-up buttons. The
            // root Image is the "Disable" overlay, and the Border swaps between the On and Off
            // sprites.
            var slots = Enumerable.Range(0, 3).Select(category =>
            {
                var slot = Child(p, "Slot" + category);
                for (int i = 0; i < 2; i++)
                {
                    var s = Child(slot, "PowerUp" + i, typeof(Button), typeof(Image));
                    Add<PowerUpSlotUpdateView>(s, ("Disable", s.GetComponent<Image>()), ("Border", Child(s, "Border", typeof(Image)).GetComponent<Image>()),
                        ("On", Resources.Load<Sprite>("FeaturesTests/On")), ("Off", Resources.Load<Sprite>("FeaturesTests/Off")));
                    Add<UpdatePowerUpIcon>(s, ("Icon", Child(s, "Icon", typeof(Image)).GetComponent<Image>()));
                    s.AddComponent(slotController);
                }
                return Add<PowerUpSlotsManager>(slot, ("CategoryId", category));
            }).ToList();
            // Below the slots, so they are set up first.
            Add<PowerUpSlotsInitializer>(Child(p, "Initializer"), ("Slots", slots));
        });
        var active = Harness.Get<ActivePowerupsModel>();
        // The slots parsed at start hold power shoot, aim helper and stains, in slot order.
        Assert.Equal(new[] { PowerUpType.POWER_SHOOT, PowerUpType.AIM_HELPER, PowerUpType.STAINS }, active.Slots.Select(v => v.Value));
        Harness.Get<ShowChoosePowerUpSignal>().Dispatch();
        EngineLoop.RunFrames(3);
        // The third slot offers the config's category 2: stains and teleport; stains is the player's.
        GameObject PowerUp(int i) => Find(shown.Last(), "Slot2/PowerUp" + i);
        // GetPowerUpImage gives the sprite name that the icon of Slot2's second power-up must
        // carry.
        Assert.Equal(PowerUpType.TELEPORT.GetPowerUpImage(), Find<Image>(PowerUp(1), "Icon").sprite.name);
        // The Disable overlay is off on the chosen power-up and on for the other.
        Assert.Equal((false, true), (PowerUp(0).GetComponent<Image>().enabled, PowerUp(1).GetComponent<Image>().enabled));
        // The component is picked by IsInstanceOfType and its parameterless OnClick is invoked as
        // the button would.
        slotController.GetMethod("OnClick").Invoke(PowerUp(1).GetComponents<Component>().First(slotController.IsInstanceOfType), null);
        Assert.Equal(PowerUpType.TELEPORT, active.Slots[2].Value);
        // After the choice the overlays swap and the chosen one's border shows the On sprite.
        Assert.Equal((true, false), (PowerUp(0).GetComponent<Image>().enabled, PowerUp(1).GetComponent<Image>().enabled));
        Assert.Equal("On", Find<Image>(PowerUp(1), "Border").sprite.name);
        // The server keeps the choice: the next game state brings it back.
        active.Slots[2].Value = PowerUpType.STAINS;
        Harness.Get<IPlayerService>().LoadGamestate();
        Harness.RunUntil(() => active.Slots[2].Value == PowerUpType.TELEPORT);
    }

    [Fact]
    public void PreMatching_WindowShowsTableAndPlayers_StartGoesToMatching()
    {
        var shown = Start();
        // Sprites Table0 to Table4. Level2 picks the one at index 2, as the assert on the table
        // image shows.
        var tables = Enumerable.Range(0, 5).Select(i => Resources.Load<Sprite>("FeaturesTests/Table" + i)).ToList();
        Prefab(Resources.Load("Prefabs/ActionPool/PreMatching/PreMatchingWindow"), p =>
        {
            Add<PreMatchingTableImage>(p, ("Images", tables), ("ImagePlaceHolder", Child(p, "Table", typeof(Image)).GetComponent<Image>()));
            Child(p, "Info", typeof(Text), typeof(PreMatchingTableInfoText));
            Child(p, "Players", typeof(Text), typeof(VocabularyTextSetter), typeof(PreMatchingPlayerCounter));
            Child(p, "Start", typeof(PreMatchingStartButton));
        });
        Harness.Get<ChooseLevelModel>().ActualLevel = LevelType.Level2;
        Harness.Get<OpenPreMatchingWindowSignal>().Dispatch();
        EngineLoop.RunFrames(3);
        var window = shown.Last();
        Assert.Same(tables[2], Find<Image>(window, "Table").sprite);
        // The info text is a newline followed by the level's vocabulary string.
        Assert.Equal("\n" + Harness.Get<IVocabularyService>().GetIDS("IDS_PREMATCHING_TABLE_2"), Find<Text>(window, "Info").text);
        // The players text ends with a space and the count from GamesInfoModel.
        Assert.EndsWith(" " + Harness.Get<GamesInfoModel>().GetAllPlayersFor(), Find<Text>(window, "Players").text);
        Find<PreMatchingStartButton>(window, "Start").OnClick();
        // OnClick moves the app's state machine to matching players without any frame being run.
        Assert.Equal(AppStates.MATCHING_PLAYERS, Harness.Get<AppStateModel>().FSM.CurrentState);
    }

    /// <summary>One side of the results screen: its loader, started first, and what shows that player's results; the heart, which its
    /// own start hides before the loader shows it, comes before the side.</summary>
    static void ResultsSide(GameObject screen, string name, Type loader)
    {
        // The heart is created before the side, so it precedes the side among the screen's
        // children.
        var heart = Child(screen, name + "Heart", typeof(Image), typeof(AnimateResultsPlayerHeart));
        var side = Child(screen, name, loader);
        // Local helpers that create a named Text or Image child under the side and return that
        // component.
        Text T(string n) => Child(side, n, typeof(Text)).GetComponent<Text>();
        Image I(string n) => Child(side, n, typeof(Image)).GetComponent<Image>();
        var ribbon = Child(side, "Ribbon", typeof(Image));
        // The ribbon's text carries the winner or loser IDS, read through its
        // VocabularyTextSetter.
        Child(ribbon, "Text", typeof(Text), typeof(VocabularyTextSetter));
        Add<PlayerResultsView>(side, ("Ribbon", ribbon), ("Heart", heart), ("Stat1", T("Stat1")), ("Stat2", T("Stat2")), ("Stat3", T("Stat3")));
        // The player name goes through a VocabularyTextSetter, so tests compare its IDS, not its
        // text.
        Add<ResultsPlayerInfo>(side, ("PlayerName", Child(side, "Name", typeof(Text), typeof(VocabularyTextSetter)).GetComponent<VocabularyTextSetter>()),
            ("PlayerNameBackground", I("PlayerBackground")), ("OpponentNameBackground", I("OpponentBackground")), ("ConcedeImage", I("Conceded")), ("WinImage", I("Won")));
        var bar = Child(side, "LevelBar");
        // Before and After sliders. After is the one whose value reflects the reward points
        // gained.
        Add<LevelBarController>(bar, ("RewardPointAddedText", T("RewardAdded")), ("RewardPointText", T("Reward")),
            ("SliderBefore", Child(bar, "Before", typeof(Slider)).GetComponent<Slider>()), ("SliderAfter", Child(bar, "After", typeof(Slider)).GetComponent<Slider>()));
        // Its Button's interactable state is what shows whether a gacha box is due.
        Child(side, "Gacha", typeof(Button), typeof(DisableButtonIfGachaAvailableController));
    }

    /// <summary>
    /// A game at the first stake's table against another guest, matched through the server as TableTests plays one, which the
    /// opponent concedes once the table has started; returns the table's context when the game's end is parsed.
    /// </summary>
    static MVCSContext ConcededGame()
    {
        // Tables left over from an earlier game are removed. DestroyImmediate ensures
        // FindObjectOfType does not return the same one again, and the loop ends when none remain.
        for (TableContextView old; (old = UnityEngine.Object.FindObjectOfType<TableContextView>()) != null;) UnityEngine.Object.DestroyImmediate(old.gameObject);
        Prefab(Resources.Load<GameObject>(ResourcePath.MULTIPLAYER_TABLE_CONNECTION), p =>
        {
            // The connection prefab's context view is set to multiplayer before the table is
            // created from it.
            p.AddComponent<TableContextView>().TypeOfGame = TypeOfGame.MULTIPLAYER;
            p.AddComponent<MultiplayerTableController>();
        });
        Prefab(Resources.Load<GameObject>(ResourcePath.MULTIPLAYER_TABLE), p =>
        {
            p.AddComponent<SimulationUpdater>();
            // Empty children named Cue, DragArea and DragBaseArea.
            foreach (var name in new[] { "Cue", "DragArea", "DragBaseArea" }) Child(p, name);
        });
        Harness.Get<ChooseLevelModel>().ActualLevel = LevelType.Level1;
        var opponent = new TableTests.Opponent();
        // NextLobby is called twice. The match is pointed at the location_id from the second call.
        opponent.NextLobby();
        Harness.Get<Assets.Scripts.Billiards.App.Services.FindGame.IFindGameService>().FindGame();
        var match = Harness.Get<TableConnectionModel>();
        match.Location = (string)opponent.NextLobby()["location_id"];
        match.OpponentUserID = opponent.Id;
        match.TableConfig = Harness.Get<ConfigModel>().TableConfigs.TableConfigs[1];
        var reloaded = false;
        // AddOnce is attached before the table is created, so it catches the player info update
        // that follows the table's start.
        Harness.Get<PlayerInfoUpdatedSignal>().AddOnce(() => reloaded = true);
        Harness.Get<CreateTableSignal>().Dispatch();
        opponent.JoinTable(match.Location);
        // The context view's context is cast to MVCSContext so the table's own bindings can be
        // reached.
        var table = (MVCSContext)GameObject.Find("MultiplayerTableConnection(Clone)").GetComponent<TableContextView>().context;
        // The table starts with its balls racked, and the game state it loads comes back before the game ends.
        Harness.RunUntil(() => table.injectionBinder.GetInstance<PhysicsEngine>().Balls.Count > 0 && reloaded);
        var parsed = false;
        // The listener is attached before the surrender so the parsed end cannot be missed.
        table.injectionBinder.GetInstance<ParseGameResultsSignal>().AddListener(_ => parsed = true);
        opponent.Surrender();
        Harness.RunUntil(() => parsed);
        return table;
    }

    /// <summary>The results screen as the table shows it, after its animations.</summary>
    static GameObject ResultsScreen(MVCSContext table, List<GameObject> shown)
    {
        Prefab(Resources.Load<GameObject>("Prefabs/Table/Multiplayer/ResultsScreen/ResultsScreen"), p =>
        {
            ResultsSide(p, "Player", typeof(PlayerResultsModelLoad));
            ResultsSide(p, "Opponent", typeof(OpponentResultsModelLoad));
            Child(p, "PlayAgain", typeof(Button), typeof(DisableButtonIfNotEnoughHearts));
        });
        table.injectionBinder.GetInstance<ShowResultsScreenSignal>().Dispatch();
        // 92 frames let the screen's animations finish before it is read. Single asserts exactly
        // one results screen was shown.
        EngineLoop.RunFrames(92);
        return shown.Single(w => w.name == "ResultsScreen(Clone)");
    }

    [Fact]
    public void ResultsScreen_OpponentConceded_BothSidesShowTheirNameResultAndStats()
    {
        var shown = Start();
        var table = ConcededGame();
        // The opponent's info model is bound by name, and its nickname is set before the screen
        // loads it.
        Harness.Get<Assets.Scripts.ActionPool.Player.PlayerInfoModel>("OpponentPlayerInfoModel").Nickname.Value = "Rival";
        var screen = ResultsScreen(table, shown);
        string Text(string path) => Find<Text>(screen, path).text;
        string Ids(string path) => Find<VocabularyTextSetter>(screen, path).IDS;
        // The player's name IDS is its own nickname, and the opponent's is the name set above.
        Assert.Equal((Player.PlayerSocialModel.Nickname, "Rival"), (Ids("Player/Name"), Ids("Opponent/Name")));
        Assert.Equal(("IDS_WINNER", "IDS_LOOSER"), (Ids("Player/Ribbon/Text"), Ids("Opponent/Ribbon/Text")));
        Assert.True(Find(screen, "Player/Won").activeSelf && !Find(screen, "Opponent/Won").activeSelf);
        Assert.True(Find(screen, "Opponent/Conceded").activeSelf && !Find(screen, "Player/Conceded").activeSelf);
        // Won and played: the guest's from the server; the opponent's as counted here, its loss added.
        Assert.Equal(("0", "0", "-"), (Text("Player/Stat1"), Text("Player/Stat2"), Text("Player/Stat3")));
        Assert.Equal(("0", "1"), (Text("Opponent/Stat1"), Text("Opponent/Stat2")));
        // The winner's heart comes back.
        Assert.True(Find(screen, "PlayerHeart").activeSelf && !Find(screen, "OpponentHeart").activeSelf);
    }

    [Fact]
    public void ResultsScreen_GameWon_OnlyThePlayersLevelBarShowsTheWinsRewardPointsAndNoBoxIsDue()
    {
        var shown = Start();
        var table = ConcededGame();
        // The win's reward points come with the game's end.
        Harness.RunUntil(() => Player.PlayerInventoryModel.InGameCurrency.RewardPoints.Value == 15);
        var screen = ResultsScreen(table, shown);
        Assert.False(Find(screen, "Opponent/LevelBar").activeSelf);
        // "15/100" and a slider value of 0.15 both come from 15 points out of 100. The slider
        // value is compared to 3 decimal places.
        Assert.Equal(("+ 15", "15/100"), (Find<Text>(screen, "Player/RewardAdded").text, Find<Text>(screen, "Player/Reward").text));
        Assert.Equal(0.15f, Find<Slider>(screen, "Player/LevelBar/After").value, 3);
        // No box is due below 100 points: the box button stays on.
        Assert.True(Find<Button>(screen, "Player/Gacha").interactable);
    }

    [Fact]
    public void ResultsScreen_HeartsLeftAfterTheMatch_PlayAgainStaysOn()
    {
        var shown = Start();
        var table = ConcededGame();
        // The table's start loaded the game state: the table's cost in hearts has been taken.
        Assert.Equal(4, Hearts);
        // PlayAgain's Button stays enabled with hearts left.
        Assert.True(Find<Button>(ResultsScreen(table, shown), "PlayAgain").enabled);
    }

    [Fact]
    public void ResultsScreen_GameWon_CountedInTheNextGameState()
    {
        Start();
        ConcededGame();
        // The won game shows up only after the game state is reloaded from the server.
        Harness.Get<IPlayerService>().LoadGamestate();
        Harness.RunUntil(() => Player.GameStatisticsModel.GamesPlayed == 1);
        Assert.Equal(1, Player.GameStatisticsModel.GamesWon);
    }

    /// <summary>
    /// Loads a welcome-screen window prefab by name from the WelcomeScreen folder and fills it
    /// once, like Prefab.
    /// </summary>
    static GameObject WelcomePrefab(string name, Action<GameObject> fill) => Prefab(Resources.Load("Prefabs/ActionPool/WelcomeScreen/" + name), fill);

    /// <summary>The welcome steps' windows as their prefabs hold them; the lobby's checker then opens the first step not done, returned.</summary>
    static GameObject FirstWelcomeStepNotDone(List<GameObject> shown)
    {
        // The message window's Button is on its root, which is why Click(message) closes it.
        WelcomePrefab("WelcomeMessageWindow", p => Add<CloseWelcomeMessageController>(p, ("button", p.AddComponent<Button>())));
        WelcomePrefab("ChooseFirstAvatarWindow", p =>
        {
            var grid = Child(p, "Avatars", typeof(GridLayoutGroup), typeof(ChooseCollectibleItemGenerator));
            // The CollectibleItem asset doubles as the avatar item. The grid carries the generator
            // that ChooseAvatarViewController uses.
            Add<FirstAvatarWindow>(Child(p, "Window"), ("ChooseAvatarViewController", Add<ChooseAvatarViewController>(grid, ("AvatarPrefab", CollectibleItem()),
                ("CollectibleItemGenerator", grid.GetComponent<ChooseCollectibleItemGenerator>()), ("scrollRect", p.AddComponent<ScrollRect>()))));
        });
        WelcomePrefab("ClaimWelcomeGiftWindow", p =>
        {
            // The gift blast needs both the particle system and its renderer.
            var blast = Child(p, "Blast", typeof(ParticleSystemRenderer), typeof(ParticleSystem));
            Add<ClaimWelcomeGiftWindow>(p, ("giftBlast", blast.GetComponent<ParticleSystem>()));
            // The Claim button is left unwired here. The gift test attaches ClaimGift to the
            // instance's button.
            Child(p, "Claim", typeof(Button));
        });
        NicknamePrefab();
        // The checker is a scene object. Two frames let it start and open the first step not done.
        new GameObject("WelcomeCheck").AddComponent<CheckForUncompletedWelcomeActionsController>();
        EngineLoop.RunFrames(2);
        return shown.Last();
    }

    [Fact]
    public void WelcomeScreen_MessageFirst_ClosedItIsKeptOnTheServerAndTheNicknameStepOpens()
    {
        var shown = Start();
        var extras = Player.ExtrasModel;
        var message = FirstWelcomeStepNotDone(shown);
        Assert.Equal("WelcomeMessageWindow(Clone)", message.name);
        // Closing the message marks it shown right away, with no frames run.
        Click(message);
        Assert.True(extras.DidShowWelcomeMessage);
        // A new guest has no nickname: its step comes next.
        EngineLoop.RunFrames(3);
        Assert.Equal("ChooseNicknameWindow(Clone)", shown.Last().name);
        // The server keeps the step done: the next game state brings it back.
        extras.DidShowWelcomeMessage = false;
        Harness.Get<IPlayerService>().LoadGamestate();
        Harness.RunUntil(() => extras.DidShowWelcomeMessage);
    }

    [Fact]
    public void WelcomeScreen_FirstAvatar_OnlyAnOwnedOneIsChosenAndTheGiftStepOpens()
    {
        var shown = Start();
        // The steps before it done, as they leave the player.
        Player.ExtrasModel.DidShowWelcomeMessage = true;
        Player.PlayerSocialModel.Nickname = "Shark7";
        var window = FirstWelcomeStepNotDone(shown);
        Assert.Equal("ChooseFirstAvatarWindow(Clone)", window.name);
        var items = window.GetComponentsInChildren<CollectibleItemModelController>();
        // Three avatars. avatar_1 is not owned, so its button is non-interactable, and only
        // avatar_0 can be chosen.
        Assert.Equal(new[] { "avatar_0", "avatar_1", "avatar_2" }, items.Select(i => i.Model.Value.id));
        Assert.False(items[1].GetComponent<Button>().interactable);
        Click(items[0].gameObject);
        // Choosing the avatar marks the step done and opens the gift window at once.
        Assert.True(Player.ExtrasModel.DidChooseFirstAvatar);
        Assert.Equal("ClaimWelcomeGiftWindow(Clone)", shown.Last().name);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void WelcomeScreen_GiftClaimedOnce_ThenEveryStepIsDoneAndTheTopBarComesBack(bool claimLeftSelected)
    {
        var shown = Start();
        var extras = Player.ExtrasModel;
        // The steps before it done, as they leave the player.
        extras.DidShowWelcomeMessage = extras.DidChooseFirstAvatar = true;
        Player.PlayerSocialModel.Nickname = "Shark7";
        var gift = FirstWelcomeStepNotDone(shown);
        Assert.Equal("ClaimWelcomeGiftWindow(Clone)", gift.name);
        // The claim button's event, as the prefab wires it.
        var claim = Find(gift, "Claim");
        // The listener is added to the instance's Button, so it is gone with the window and never
        // touches the prefab.
        claim.GetComponent<Button>().onClick.AddListener(gift.GetComponent<ClaimWelcomeGiftWindow>().ClaimGift);
        if (claimLeftSelected)
        {
            Click(claim);
            // With the button selected, the claim also makes it non-interactable.
            Assert.False(claim.GetComponent<Button>().interactable);
        }
        else
        {
            // A click that leaves nothing selected (the button's navigation off).
            Select(null);
            claim.GetComponent<Button>().OnPointerClick(null);
        }
        Assert.True(extras.DidReceiveWelcomeGift);
        // After the gift's show every step is done: the top bar comes back and no window opens.
        var count = shown.Count;
        bool done = false;
        // The top bar signal's boolean is stored, and waiting for it true marks the end of the
        // gift's show.
        Harness.Get<UpdateTopBarStateSignal>().AddListener(on => done = on);
        Harness.RunUntil(() => done, 400);
        // No window opened after the gift, so every welcome step counts as done.
        Assert.Equal(count, shown.Count);
    }

    static void NicknamePrefab() =>
        WelcomePrefab("ChooseNicknameWindow", p => Add<ChooseNicknameWindow>(p, ("NickNameInputField", p.AddComponent<InputField>()), ("WrongNickInfo", Child(p, "WrongNick"))));

    static ChooseNicknameWindow NicknameWindow(List<GameObject> shown)
    {
        NicknamePrefab();
        // The window opens through its signal. One frame lets it be instantiated and collected as
        // the last shown window.
        Harness.Get<OpenChooseNicknameSignal>().Dispatch();
        EngineLoop.RunFrame();
        return shown.Last().GetComponent<ChooseNicknameWindow>();
    }

    [Fact]
    public void WelcomeScreen_NicknameChosen_SentToServerAndNextStepOpens()
    {
        var shown = Start();
        var window = NicknameWindow(shown);
        window.GetComponent<InputField>().text = "Shark7";
        // SubmitNickname sets the nickname and opens the message step without any frame being run.
        window.SubmitNickname();
        Assert.Equal("Shark7", Player.PlayerSocialModel.Nickname);
        Assert.Equal("WelcomeMessageWindow(Clone)", shown.Last().name);
        // The nickname is cleared locally, so only the reloaded game state can bring "Shark7"
        // back.
        Player.PlayerSocialModel.Nickname = "";
        Harness.Get<IPlayerService>().LoadGamestate();
        Harness.RunUntil(() => Player.PlayerSocialModel.Nickname == "Shark7");
    }

    [Theory]
    [InlineData("a")]
    [InlineData("Żaba")]
    public void WelcomeScreen_NicknameShortOrWithOtherCharacters_Refused(string nick)
    {
        var shown = Start();
        var window = NicknameWindow(shown);
        var before = Player.PlayerSocialModel.Nickname;
        window.GetComponent<InputField>().text = nick;
        window.SubmitNickname();
        // On refusal the nickname is unchanged, WrongNick is shown, the field's text is replaced
        // by a fixed name, and the nickname window stays the last shown.
        Assert.Equal(before, Player.PlayerSocialModel.Nickname);
        Assert.True(Find(window.gameObject, "WrongNick").activeSelf);
        Assert.Equal("Cuemaster", window.GetComponent<InputField>().text);
        Assert.Same(window.gameObject, shown.Last());
    }
}
