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
using Assets.Scripts.ActionPool.WelcomeScreen;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace GameTests;

/// <summary>
/// Collectibles, currency, gacha, power-up slots, pre-matching, results screen and welcome screen, each
/// through the context as the start builds it and the game server stand-in; the window prefabs are blank
/// here, so each test gives a prefab the components it would hold, and takes them off again afterwards.
/// </summary>
public class FeaturesTests : IDisposable
{
    static readonly HashSet<GameObject> filled = new HashSet<GameObject>();
    static readonly Assembly game = typeof(UsedCollectibles).Assembly;

    public void Dispose()
    {
        foreach (var prefab in filled)
        {
            foreach (var c in prefab.GetComponents<Component>().Where(c => !(c is Transform))) UnityEngine.Object.DestroyImmediate(c);
            while (prefab.transform.childCount > 0) UnityEngine.Object.DestroyImmediate(prefab.transform.GetChild(0).gameObject);
        }
        filled.Clear();
    }

    /// <summary>The prefab as the code loads it, given its components once per test.</summary>
    static GameObject Prefab(UnityEngine.Object loaded, Action<GameObject> fill)
    {
        var prefab = (GameObject)loaded;
        if (filled.Add(prefab)) fill(prefab);
        return prefab;
    }

    static GameObject Child(GameObject parent, string name = "child")
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>The descendant at the path of child names.</summary>
    static GameObject Find(GameObject root, string path)
    {
        foreach (var name in path.Split('/'))
            root = Enumerable.Range(0, root.transform.childCount).Select(i => root.transform.GetChild(i).gameObject).First(c => c.name == name);
        return root;
    }

    /// <summary>A component with its serialized fields set, as the editor would.</summary>
    static Component Add(GameObject go, Type type, params (string name, object value)[] fields)
    {
        var c = go.AddComponent(type);
        foreach (var (name, value) in fields)
        {
            var t = type;
            FieldInfo f = null;
            for (; f == null && t != null; t = t.BaseType) f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            f.SetValue(c, value);
        }
        return c;
    }

    static T Add<T>(GameObject go, params (string, object)[] fields) where T : Component => (T)Add(go, typeof(T), fields);

    static PlayerGamestateModel Player => Harness.Get<PlayerGamestateModel>();

    /// <summary>
    /// A fresh game with a logged-in guest; the windows it shows are collected. The loading screen's
    /// preloader creates the global services (the pools, the sounds) as the app starts.
    /// </summary>
    static List<GameObject> Start()
    {
        const string app = ResourcePath.APPLICATION;
        Prefab(Resources.Load<GameObject>("Prefabs/AssetManager/LoadingScreen"), p => Add<AssetPreloader>(p, ("loaderGameObject", p),
            ("loadingBar", p.AddComponent<Image>()), ("loadingText", p.AddComponent<Assets.Scripts.Billiards.App.Components.VocabularyTextSetter>())));
        Prefab(Resources.Load<GameObject>(ResourcePath.MODAL_WINDOW), p => p.AddComponent<Assets.Scripts.Billiards.App.ModalWindowsManager.ModalWindowConstructor>());
        var pool = Prefab(Resources.Load<GameObject>(app + "Pool"), p => Add<Pool>(p, ("pooledObjectsHolder", p)));
        Prefab(Resources.Load<GameObject>(app + "GlobalServices"), p =>
        {
            Add<PoolGlobal>(p, ("poolDefinitions", new PoolGlobalDefinition[0]), ("basePoolPrefab", pool));
            p.AddComponent<Assets.Scripts.Billiards.App.SoundSystem>();
        });
        Harness.StartGame();
        Harness.RunUntil(() => Harness.Context.injectionBinder.GetBinding(typeof(PoolGlobal), null) != null);
        Harness.LoginAsGuest();
        var shown = new List<GameObject>();
        Harness.Get<ShowWindowSignal>().AddListener(vo => shown.Add(vo.GameObject));
        return shown;
    }

    static long Crystals => Player.PlayerInventoryModel.InGameCurrency.Gold.Value;
    static long Hearts => Player.PlayerInventoryModel.InGameCurrency.Hearts.Value;

    /// <summary>A price whose "not enough" animation is watched.</summary>
    class Price : MonoBehaviour, INotEnoughCurrencyAnimationHandler
    {
        public bool red;
        public void StartNotEnoughAnimation() => red = true;
        public void StopNotEnoughAnimation() => red = false;
    }

    /// <summary>The shop's button that buys the given gacha box, with its price.</summary>
    static (Button, Price) BoxButton(int boxId)
    {
        var go = new GameObject("BuyGachaBox" + boxId);
        var button = go.AddComponent<Button>();
        Add<BuyGachaBoxButton>(go, ("boxId", boxId));
        var price = Child(go, "Price").AddComponent<Price>();
        EngineLoop.RunFrame();
        return (button, price);
    }

    static GameObject LootBoxPrefab() => Prefab(Resources.Load<GameObject>("Prefabs/ActionPool/LootBox/LootBoxWindow"), p =>
    {
        var box = Child(p, "Box");
        box.AddComponent<Button>();
        box.AddComponent<Image>();
        box.AddComponent<Animation>();
        box.AddComponent<AudioSource>();
        Add<LootBoxUpdateTexture>(box, ("renderersToUpdate", new MeshRenderer[0]));
        Add<LootBoxSpawn>(box, ("holder", Child(box, "Holder")));
        Add(box, game.GetType("Assets.Scripts.ActionPool.Gacha.LootBoxController"), ("itemHolder", Child(box, "ItemHolder")));
    });

    [Fact]
    public void Gacha_BoxBoughtThroughServer_LootBoxShowsTheItemsWon()
    {
        Start();
        LootBoxPrefab();
        var crystals = Crystals;
        var owned = Player.PlayerInventoryModel.TableItems.Value.Count;
        var (button, _) = BoxButton(1);
        while (GameObject.Find("LootBoxWindow(Clone)") is GameObject old) UnityEngine.Object.DestroyImmediate(old);

        button.GetComponent<BuyGachaBoxButton>().ButtonPressed();
        Assert.False(button.interactable);
        Harness.RunUntil(() => button.interactable);

        Assert.Equal(crystals - 20, Crystals);
        Assert.Equal(owned + 2, Player.PlayerInventoryModel.TableItems.Value.Count);
        EngineLoop.RunFrame();
        var box = GameObject.Find("LootBoxWindow(Clone)");
        var spawn = box.GetComponentInChildren<LootBoxSpawn>();
        Assert.Equal(2, spawn.ItemsToSpawn.Count);
        Assert.All(spawn.ItemsToSpawn, i => Assert.Contains(Player.PlayerInventoryModel.TableItems.Value, t => t.id == i.id));

        // The box's open animation spawns the items (an animation event); each click then shows the next one.
        var item = new GameObject("Item");
        Child(item, "Icon").AddComponent<Image>();
        Child(item, "Quantity").AddComponent<Text>();
        EngineLoop.RunFrame();
        spawn.SpawnItems(item);
        var holder = Find(box, "Box/ItemHolder").transform;
        box.GetComponentInChildren<Button>().onClick.Invoke();
        Harness.RunUntil(() => holder.childCount == 1, 300);
        EngineLoop.RunFrames(40);
        box.GetComponentInChildren<Button>().onClick.Invoke();
        Harness.RunUntil(() => holder.childCount == 1 && Find(box, "Box/Holder").transform.childCount == 0, 60);
    }

    [Fact]
    public void Gacha_UnaffordableBox_ErrorReplyReenablesButtonAndRedsPrice()
    {
        Start();
        var crystals = Crystals;
        var (button, price) = BoxButton(2);
        BoxButton(1).Item1.GetComponent<BuyGachaBoxButton>().ButtonPressed();
        Harness.RunUntil(() => Crystals == crystals - 20);
        var owned = Player.PlayerInventoryModel.TableItems.Value.Count;

        button.GetComponent<BuyGachaBoxButton>().ButtonPressed();
        Harness.RunUntil(() => button.interactable);

        Assert.True(price.red);
        Assert.Equal(crystals - 20, Crystals);
        Assert.Equal(owned, Player.PlayerInventoryModel.TableItems.Value.Count);
    }
    /// <summary>A test-made prefab (a blank asset) given its components once.</summary>
    static GameObject Asset(string name, Action<GameObject> fill) => Prefab(Resources.Load("FeaturesTests/" + name), fill);

    static GameObject CurrencyWindowPrefab() => Prefab(Resources.Load("Prefabs/ActionPool/Currency/CurrencyWindow"), p =>
    {
        var panel = Asset("CurrencyPanel", a =>
        {
            a.AddComponent<CurrencyPanel>();
            var b = Child(a, "Button");
            b.AddComponent<Image>();
            b.AddComponent<Button>();
            b.AddComponent<CurrencyButton>();
        });
        var graphic = Asset("CurrencyGraphicPanel", a => a.AddComponent<CurrencyPanel>());
        var view = Child(p, "View");
        Add<CurrencyWindowController>(p, ("panelPrefab", panel), ("graphicPanelPrefab", graphic), ("view", view.transform), ("panelsContainter", Child(view, "Panels").transform));
    });

    [Fact]
    public void Currency_WindowForHearts_ConversionThroughServerUpdatesBalancesAndResetsCache()
    {
        var shown = Start();
        CurrencyWindowPrefab();
        var (crystals, hearts) = (Crystals, Hearts);
        var manager = Harness.Get<OfferCurrencyWindowManager>();

        Harness.Get<OpenCurrencyWindowSignal>().Dispatch(CurrencyType.HEARTS, manager);
        EngineLoop.RunFrame();

        var window = shown.Last();
        Assert.Same(manager.activeWindow, window);
        var info = manager.GetWindowInfoToDisplay(CurrencyType.HEARTS);
        Assert.Equal("IDS_GET_HEARTS", info.titleIDS);
        var panels = Find(window, "View/Panels").transform;
        Assert.Equal(info.panelsInfos.Length, panels.childCount);
        // Without an ad ready, the last panel sells a heart for crystals: half the crystals, at most 10.
        Assert.Equal("x10", info.panelsInfos.Last().buttonInfo.label);

        panels.GetChild(panels.childCount - 1).GetComponentInChildren<Button>().onClick.Invoke();
        Harness.RunUntil(() => Hearts == hearts + 1);

        Assert.Equal(crystals - 10, Crystals);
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

        Harness.Get<CurrencyService>().ConvertCurrency(CurrencyType.CRYSTALS, (int)crystals + 1, CurrencyType.HEARTS, 1);
        Harness.RunUntil(() => results.Count == 1);
        EngineLoop.RunFrame();

        Assert.Contains("error", results[0]);
        Assert.Equal((crystals, hearts), (Crystals, Hearts));
        Assert.NotSame(info, manager.GetWindowInfoToDisplay(CurrencyType.HEARTS));
    }
    static GameObject CollectibleItem() => Asset("CollectibleItem", a =>
    {
        var model = a.AddComponent<CollectibleItemModelController>();
        a.AddComponent<Button>();
        Add<ChooseCollectibleClickController>(a, ("ModelController", model));
        var icon = Child(a, "Icon");
        Add<CollectibleItemIconController>(icon, ("Icon", icon.AddComponent<Image>()), ("ModelController", model));
        Add<ChooseCollectibleActiveController>(a, ("ModelController", model), ("View", Child(a, "Selected")));
        var fresh = Child(a, "New");
        Add<CollectibleItemNewIconController>(fresh, ("ModelController", model), ("View", Child(fresh, "Icon")));
    });

    static GameObject ChooseCollectiblePrefab() => Prefab(Resources.Load("Prefabs/ActionPool/ChooseCollectible/ChooseCollectibleWindow"), p =>
    {
        p.AddComponent<ChooseCollectibleWindowController>();
        var tabs = Enumerable.Range(0, 4).Select(i => Child(p, "Tab" + i)).Select(t => Add<ChooseCollectibleTabController>(t, ("Background", Child(t, "Background")))).ToList();
        Add<ChooseCollectibleTabsController>(p, ("Controllers", tabs));
        var content = Child(p, "Content");
        content.AddComponent<GridLayoutGroup>();
        var item = CollectibleItem();
        Add<ChooseCollectibleChangeItems>(content, ("CollectibleItemGenerator", content.AddComponent<ChooseCollectibleItemGenerator>()),
            ("CurrencyItemGenerator", Add<ChooseCollectibleCurrencyItemGenerator>(content, ("Items", new List<CurrencyItem>()))),
            ("scrollRect", p.AddComponent<ScrollRect>()), ("AvatarFrameItem", item), ("AvatarViewItem", item), ("BallViewItem", item), ("CueViewItem", item));
        content.AddComponent<ItemsGridController>();
    });

    [Fact]
    public void Collectibles_ParsedFromServer_CueBoughtAndEquippedInChooseCollectibleWindow()
    {
        var shown = Start();
        ChooseCollectiblePrefab();
        var config = Harness.Get<ConfigModel>();
        var used = Harness.Get<UsedCollectibles>();
        Assert.Equal(new[] { "cue_0", "cue_1", "cue_2", "cue_3" }, config.CueView.Select(c => c.id));
        Assert.Equal(new[] { 0, 200, 30, 0 }, config.CueView.Select(c => c.price));
        Assert.Equal(CollectibleType.AVATAR_FRAME, config.AvatarFrames[0].Type);
        Assert.Equal("cue_0", Player.ActiveCollectible.ActiveCue.Value);
        Assert.True(used.IsUsed("cue_0") && !used.IsUsed("cue_1"));

        Harness.Get<ShowChooseCollectibleSignal>().Dispatch();
        EngineLoop.RunFrames(3);
        var window = shown.Last();
        var tabs = window.GetComponent<ChooseCollectibleTabsController>();
        Assert.Equal(ChooseCollectibleTab.CURRENCY, tabs.activeTab);

        tabs.ActiveTab((int)ChooseCollectibleTab.CUES);
        EngineLoop.RunFrames(2);
        var content = Find(window, "Content").transform;
        GameObject Item(string id) => content.GetComponentsInChildren<CollectibleItemModelController>().Single(m => m.Model.Value.id == id).gameObject;
        Assert.Equal(4, content.childCount);
        Assert.Equal("cue_0", content.GetChild(0).GetComponent<CollectibleItemModelController>().Model.Value.id);
        Assert.True(Find(Item("cue_0"), "Selected").activeSelf);
        Assert.False(Find(window, "Tab1/Background").activeSelf);

        // Not owned: the click buys it; owned: the click equips it.
        var coins = Player.PlayerInventoryModel.InGameCurrency.Gamechips.Value;
        Item("cue_1").GetComponent<Button>().onClick.Invoke();
        Harness.RunUntil(() => Player.PlayerInventoryModel.TableItems.Value.Any(i => i.id == "cue_1"));
        Assert.Equal(coins - 200, Player.PlayerInventoryModel.InGameCurrency.Gamechips.Value);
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
    static readonly Type slotController = game.GetType("Assets.Scripts.ActionPool.PowerUp.Controllers.PowerUpSlotController");

    static GameObject ChoosePowerUpPrefab() => Prefab(Resources.Load("Prefabs/ActionPool/ChoosePowerUp/ChoosePowerUpWindow"), p =>
    {
        var slots = Enumerable.Range(0, 3).Select(category =>
        {
            var slot = Child(p, "Slot" + category);
            for (int i = 0; i < 2; i++)
            {
                var s = Child(slot, "PowerUp" + i);
                s.AddComponent<Button>();
                Add<PowerUpSlotUpdateView>(s, ("Disable", s.AddComponent<Image>()), ("Border", Child(s, "Border").AddComponent<Image>()),
                    ("On", Resources.Load<Sprite>("FeaturesTests/On")), ("Off", Resources.Load<Sprite>("FeaturesTests/Off")));
                Add<UpdatePowerUpIcon>(s, ("Icon", Child(s, "Icon").AddComponent<Image>()));
                s.AddComponent(slotController);
            }
            return Add<PowerUpSlotsManager>(slot, ("CategoryId", category));
        }).ToList();
        // Below the slots, so the slots are set up first.
        Add<PowerUpSlotsInitializer>(Child(p, "Initializer"), ("Slots", slots));
    });

    [Fact]
    public void PowerUpSlots_InitialisedFromPlayersPowerUps_OneChosenForASlot()
    {
        var shown = Start();
        ChoosePowerUpPrefab();
        var active = Harness.Get<ActivePowerupsModel>();
        Assert.Equal(new[] { PowerUpType.POWER_SHOOT, PowerUpType.AIM_HELPER, PowerUpType.STAINS }, active.Slots.Select(v => v.Value));

        Harness.Get<ShowChoosePowerUpSignal>().Dispatch();
        EngineLoop.RunFrames(3);
        var window = shown.Last();
        // The third slot offers the config's category 2: stains and teleport; stains is the player's.
        GameObject PowerUp(int i) => Find(window, "Slot2/PowerUp" + i);
        Assert.Equal(PowerUpType.TELEPORT.GetPowerUpImage(), Find(PowerUp(1), "Icon").GetComponent<Image>().sprite.name);
        Assert.False(PowerUp(0).GetComponent<Image>().enabled);
        Assert.True(PowerUp(1).GetComponent<Image>().enabled);

        slotController.GetMethod("OnClick").Invoke(PowerUp(1).GetComponents<Component>().First(slotController.IsInstanceOfType), null);

        Assert.Equal(PowerUpType.TELEPORT, active.Slots[2].Value);
        Assert.True(PowerUp(0).GetComponent<Image>().enabled);
        Assert.False(PowerUp(1).GetComponent<Image>().enabled);
        Assert.Equal("On", Find(PowerUp(1), "Border").GetComponent<Image>().sprite.name);
        // The server keeps the choice: the next game state brings it back.
        active.Slots[2].Value = PowerUpType.STAINS;
        Harness.Get<IPlayerService>().LoadGamestate();
        Harness.RunUntil(() => active.Slots[2].Value == PowerUpType.TELEPORT);
    }

    [Fact]
    public void PreMatching_WindowShowsTableAndPlayers_StartGoesToMatching()
    {
        var shown = Start();
        var tables = Enumerable.Range(0, 5).Select(i => Resources.Load<Sprite>("FeaturesTests/Table" + i)).ToList();
        Prefab(Resources.Load("Prefabs/ActionPool/PreMatching/PreMatchingWindow"), p =>
        {
            Add<PreMatchingTableImage>(p, ("Images", tables), ("ImagePlaceHolder", Child(p, "Table").AddComponent<Image>()));
            var info = Child(p, "Info");
            info.AddComponent<Text>();
            info.AddComponent<PreMatchingTableInfoText>();
            var players = Child(p, "Players");
            players.AddComponent<Text>();
            players.AddComponent<Assets.Scripts.Billiards.App.Components.VocabularyTextSetter>();
            players.AddComponent<PreMatchingPlayerCounter>();
            Child(p, "Start").AddComponent<PreMatchingStartButton>();
        });
        Harness.Get<ChooseLevelModel>().ActualLevel = Assets.Scripts.Billiards.Modules.Lobby.GameConfig.LevelType.Level2;

        Harness.Get<OpenPreMatchingWindowSignal>().Dispatch();
        EngineLoop.RunFrames(3);

        var window = shown.Last();
        Assert.Same(tables[2], Find(window, "Table").GetComponent<Image>().sprite);
        Assert.Equal("\n" + Harness.Get<Assets.Scripts.Billiards.App.Services.IVocabularyService>().GetIDS("IDS_PREMATCHING_TABLE_2"), Find(window, "Info").GetComponent<Text>().text);
        Assert.EndsWith(" " + Harness.Get<GamesInfoModel>().GetAllPlayersFor(), Find(window, "Players").GetComponent<Text>().text);

        Find(window, "Start").GetComponent<PreMatchingStartButton>().OnClick();
        Assert.Equal(AppStates.MATCHING_PLAYERS, Harness.Get<AppStateModel>().FSM.CurrentState);
    }
    /// <summary>A click as the event system delivers it: the button becomes the selected object first.</summary>
    static void Click(GameObject button)
    {
        EventSystem.current ??= new GameObject("EventSystem").AddComponent<EventSystem>();
        typeof(EventSystem).GetProperty("currentSelectedGameObject").SetValue(EventSystem.current, button);
        button.GetComponent<Button>().OnPointerClick(null);
    }

    static GameObject WelcomePrefab(string name, Action<GameObject> fill) => Prefab(Resources.Load("Prefabs/ActionPool/WelcomeScreen/" + name), fill);

    [Fact]
    public void WelcomeScreen_MessageFirstAvatarAndGiftInTurn_ResumedFromTheServersSteps()
    {
        var shown = Start();
        var extras = Player.ExtrasModel;
        WelcomePrefab("WelcomeMessageWindow", p => Add<CloseWelcomeMessageController>(p, ("button", p.AddComponent<Button>())));
        WelcomePrefab("ChooseFirstAvatarWindow", p =>
        {
            var grid = Child(p, "Avatars");
            grid.AddComponent<GridLayoutGroup>();
            Add<FirstAvatarWindow>(Child(p, "Window"), ("ChooseAvatarViewController", Add<ChooseAvatarViewController>(grid, ("AvatarPrefab", CollectibleItem()),
                ("CollectibleItemGenerator", grid.AddComponent<ChooseCollectibleItemGenerator>()), ("scrollRect", p.AddComponent<ScrollRect>()))));
        });
        WelcomePrefab("ClaimWelcomeGiftWindow", p =>
        {
            var blast = Child(p, "Blast");
            blast.AddComponent<ParticleSystemRenderer>();
            Add<ClaimWelcomeGiftWindow>(p, ("giftBlast", blast.AddComponent<ParticleSystem>()));
            Child(p, "Claim").AddComponent<Button>();
        });

        Debug.logger.logEnabled = true;
        // The lobby's checker opens the first step not done.
        new GameObject("WelcomeCheck").AddComponent<CheckForUncompletedWelcomeActionsController>();
        EngineLoop.RunFrame();
        EngineLoop.RunFrame();
        Assert.Equal("WelcomeMessageWindow(Clone)", shown.Last().name);
        Click(shown.Last());
        Assert.True(extras.DidShowWelcomeMessage);

        // The guest has a nickname, so the first avatar comes next: only an owned one can be chosen.
        EngineLoop.RunFrames(3);
        var avatars = shown.Last();
        Assert.Equal("ChooseFirstAvatarWindow(Clone)", avatars.name);
        var items = avatars.GetComponentsInChildren<Assets.Scripts.ActionPool.ChooseCollectible.Items.CollectibleItemModelController>();
        Assert.Equal(new[] { "avatar_0", "avatar_1", "avatar_2" }, items.Select(i => i.Model.Value.id));
        Assert.False(items[1].GetComponent<Button>().interactable);
        Click(items[0].gameObject);
        Assert.True(extras.DidChooseFirstAvatar);
        var gift = shown.Last();
        Assert.Equal("ClaimWelcomeGiftWindow(Clone)", gift.name);

        // Resumed: the steps done come back with the next game state, the gift is still to claim.
        extras.DidShowWelcomeMessage = extras.DidChooseFirstAvatar = false;
        Harness.Get<IPlayerService>().LoadGamestate();
        Harness.RunUntil(() => extras.DidChooseFirstAvatar);
        Assert.True(extras.DidShowWelcomeMessage);
        Assert.False(extras.DidReceiveWelcomeGift);

        var claim = Find(gift, "Claim");
        Click(claim);
        Assert.True(extras.DidReceiveWelcomeGift);
        Assert.False(claim.GetComponent<Button>().interactable);
        var count = shown.Count;
        EngineLoop.RunFrames(300);
        Assert.Equal(count, shown.Count);
    }

    static ChooseNicknameWindow NicknameWindow(List<GameObject> shown)
    {
        WelcomePrefab("ChooseNicknameWindow", p => Add<ChooseNicknameWindow>(p, ("NickNameInputField", p.AddComponent<InputField>()), ("WrongNickInfo", Child(p, "WrongNick"))));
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
        window.SubmitNickname();
        Assert.Equal("Shark7", Player.PlayerSocialModel.Nickname);
        Assert.Equal("WelcomeMessageWindow(Clone)", shown.Last().name);

        Player.PlayerSocialModel.Nickname = "";
        Harness.Get<IPlayerService>().LoadGamestate();
        Harness.RunUntil(() => Player.PlayerSocialModel.Nickname == "Shark7");
    }

    [Theory]
    [InlineData("")]
    [InlineData("a")]
    [InlineData("Żaba")]
    public void WelcomeScreen_NicknameEmptyShortOrWithOtherCharacters_Refused(string nick)
    {
        var shown = Start();
        var window = NicknameWindow(shown);
        var before = Player.PlayerSocialModel.Nickname;
        window.GetComponent<InputField>().text = nick;
        window.SubmitNickname();
        Assert.Equal(before, Player.PlayerSocialModel.Nickname);
        Assert.True(Find(window.gameObject, "WrongNick").activeSelf);
        Assert.Equal("Cuemaster", window.GetComponent<InputField>().text);
        Assert.Same(window.gameObject, shown.Last());
    }
}
