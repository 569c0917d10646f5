/*
 * Drives the lobby's features through the app's injection context: each test puts components on
 * blank prefab placeholders, starts the game and runs engine frames until a condition holds.
 * SupplyLoadingScreen prepares every prefab the loading tasks instantiate and tags them with
 * Marker, so a test can check which ones woke and in what order. OpenLobby builds on it to reach
 * the main lobby as a guest. Rival opens a second player's line-based JSON connection to the game
 * server, so a test can play the other side of matching, invites and cups. Dispose takes off the
 * supplied components and destroys the tracked instances, because Marker's lists are static and
 * persist across tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text.Json.Nodes;
using Assets.Scripts.ActionPool.Currency;
using Assets.Scripts.ActionPool.Currency.Signals;
using Assets.Scripts.ActionPool.PreMatching.Signals;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Billiards.App;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Services.FriendChallenge;
using Assets.Scripts.Billiards.Modules.Cup;
using Assets.Scripts.Billiards.Modules.CueBoughtWindow;
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
using Assets.Scripts.Billiards.Modules.Lobby.Cup.Data;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.Lobby;
using Assets.Scripts.Billiards.Modules.Notifications;
using Assets.Scripts.Billiards.Modules.Lobby.Card;
using Assets.Scripts.Billiards.Modules.Lobby.GameConfig;
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Billiards.Modules.Rankings.Models;
using Assets.Scripts.Billiards.Modules.Table.Context;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests;

/// <summary>
/// The lobby's jobs through the app's context. Prefabs are blank placeholders, so each test puts on them the
/// components the engine's prefabs would hold, and takes them off again afterwards.
/// </summary>
public class LobbyTests : IDisposable
{
    /// <summary>
    /// The game's assembly, for looking up types by full name that the tests attach without naming
    /// them in code.
    /// </summary>
    static readonly Assembly Game = typeof(LobbyController).Assembly;
    /// <summary>
    /// Prefab resource paths. The asset holder's prefab name "AssetsHolder" is what the preloading
    /// order test expects from Marker.
    /// </summary>
    const string Holder = "Prefabs/AssetManager/AssetsHolder", LoginContent = ResourcePath.LOBBY + "LoginState",
        MainList = ResourcePath.LOBBY + "MainList", CupConnector = ResourcePath.LOBBY + "Cup/CupConnector", Matchmaking = ResourcePath.LOBBY + "Matching/Matchmaking";
    static readonly Type PlayersMatching = Game.GetType("Assets.Scripts.Billiards.Modules.Lobby.Matching.PlayersMatchingController");
    /// <summary>
    /// Supplied components come off first, then every instance Marker saw is destroyed, so the next
    /// test starts from bare placeholders.
    /// </summary>
    public void Dispose()
    {
        Harness.TakeOffSupplied();
        // Unity's overloaded equality makes destroyed objects compare equal to null, so instances
        // already gone during the test are skipped.
        foreach (var go in Marker.Instances) if (go != null) UnityEngine.Object.DestroyImmediate(go);
        Marker.Instances.Clear();
    }

    /// <summary>The component the prefab at path holds, put on its placeholder.</summary>
    static Component Hold(string path, Type type, params (string field, object value)[] fields) => Harness.Supply(Resources.Load<GameObject>(path), type, fields);

    /// <summary>
    /// Typed form of Hold; it casts the supplied component to T.
    /// </summary>
    T Hold<T>(string path, params (string, object)[] fields) where T : Component => (T)Hold(path, typeof(T), fields);

    /// <summary>Notes, by prefab name, when an instance of that prefab wakes.</summary>
    public class Marker : MonoBehaviour
    {
        /// <summary>
        /// Prefab names in wake order. SupplyLoadingScreen clears this list, so it covers only the
        /// current test's loading.
        /// </summary>
        public static List<string> Woken = new List<string>();
        /// <summary>
        /// Every tagged instance, kept so Dispose can destroy it. Dispose also clears this list.
        /// </summary>
        public static List<GameObject> Instances = new List<GameObject>();
        /// <summary>
        /// Awake runs when an instance is created. Removing "(Clone)" makes an instance of
        /// LobbyScene record "LobbyScene", the name Loaded and the order asserts look for.
        /// </summary>
        void Awake() { Woken.Add(name.Replace("(Clone)", "")); Instances.Add(gameObject); }
    }

    /// <summary>The loading screen with its preloader and the prefabs its tasks create.</summary>
    void SupplyLoadingScreen(params Sprite[] shopSprites)
    {
        // Without this, names from an earlier test's loading would shift the order indexes checked
        // later.
        Marker.Woken.Clear();
        const string screen = "Prefabs/AssetManager/LoadingScreen";
        // The preloader's loader object is the loading-screen prefab itself, and its bar and text
        // sit on that same placeholder.
        Hold<AssetPreloader>(screen, ("loaderGameObject", Resources.Load<GameObject>(screen)), ("loadingBar", Hold<Image>(screen)),
            ("loadingText", Hold<VocabularyTextSetter>(screen)));
        var dialog = Hold<ModalWindowController>("Prefabs/ModalWindow/Dialog");
        // Sets the private DialogueWindow field to the dialog's own transform by reflection; the
        // modal constructor below uses that same transform as its window prefab.
        typeof(ModalWindowController).GetField("DialogueWindow", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dialog, dialog.transform);
        // The modal constructor gets the dialog as its window and the expand panel as its panel
        // prefab.
        Hold<ModalWindowConstructor>(ResourcePath.MODAL_WINDOW, ("ModalWindowPrefab", dialog.transform),
            ("ExpandPanelPrefab", Resources.Load<GameObject>("Prefabs/ModalWindow/ExpandPanel").transform));
        Hold<Text>("Prefabs/ModalWindow/Elements/TitleText");
        foreach (var path in new[] { "Elements/TitleText", "Buttons/GREEN", "Buttons/RED" })
            Hold<VocabularyTextSetter>("Prefabs/ModalWindow/" + path);
        // Two types times two buttons: GREEN and RED each get a Button and a
        // CloseWindowController. The invite test later clicks GREEN's Button.
        foreach (var type in new[] { typeof(Button), typeof(CloseWindowController) })
            foreach (var button in new[] { "GREEN", "RED" }) Hold("Prefabs/ModalWindow/Buttons/" + button, type);
        Hold<Pool>(ResourcePath.APPLICATION + "Pool", ("pooledObjectsHolder", Resources.Load<GameObject>(ResourcePath.APPLICATION + "Pool")));
        // An empty definitions array means the global pool defines no pools; its base prefab is
        // the Pool prefab supplied above.
        Hold<PoolGlobal>(ResourcePath.APPLICATION + "GlobalServices", ("poolDefinitions", new PoolGlobalDefinition[0]),
            ("basePoolPrefab", Resources.Load<GameObject>(ResourcePath.APPLICATION + "Pool")));
        // The SoundSystem that the first test finds bound once loading is done.
        Hold<SoundSystem>(ResourcePath.APPLICATION + "GlobalServices");
        // The shop sprites come from the caller. Two sprites with the same name make the holder's
        // task throw, which the failing-task test relies on. The four sound clips are loaded from
        // Sounds/ by name.
        Hold<AssetPreloadHolder>(Holder, ("ShopGenericItem", shopSprites.ToList()),
            ("Sounds", new[] { "click", "wrong", "tc_jingle5", "tc_window_whoosh1" }.Select(n => (UnityEngine.Object)Resources.Load<AudioClip>("Sounds/" + n)).ToList()));
        Hold<LobbyController>(ResourcePath.LOBBY + "LobbyScene");
        // The matching controller is attached by runtime type, along with a CanvasGroup on the
        // same placeholder.
        Hold(Matchmaking, PlayersMatching);
        Hold<CanvasGroup>(Matchmaking);
        // The lobby's middle part gets the prefabs it switches between: login state, main list,
        // matchmaking and cup.
        Hold<LobbyMiddleController>(ResourcePath.LOBBY + "LobbyScene", ("fbLoginState", Resources.Load<GameObject>(LoginContent)),
            ("mainListPrefab", Resources.Load<GameObject>(MainList)), ("matchmakingPrefab", Resources.Load<GameObject>(Matchmaking)),
            ("cupPrefab", Resources.Load<GameObject>(ResourcePath.LOBBY + "Cup/Cup")));
        // Multiplayer and tutorial tables set their game type explicitly; the single-player one
        // keeps the field's default.
        Hold<TableContextView>("Prefabs/Table/Multiplayer/MultiplayerTableConnection", ("TypeOfGame", TypeOfGame.MULTIPLAYER));
        Hold<TableContextView>("Prefabs/Table/Singleplayer/SingleplayerTableScene");
        Hold<TableContextView>("Prefabs/Table/Tutorial/TutorialTableScene", ("TypeOfGame", TypeOfGame.TUTORIAL));
        // A Marker on each prefab here means its instances record their wake. Loaded and Table
        // depend on this, so a prefab missing from the list is never reported.
        foreach (var path in new[] { ResourcePath.MODAL_WINDOW, ResourcePath.APPLICATION + "GlobalServices", Holder, ResourcePath.SETTINGS_WINDOW,
                     ResourcePath.LOBBY + "TopBar", ResourcePath.LOBBY + "LobbyScene", LoginContent, MainList, Matchmaking,
                     "Prefabs/Table/Multiplayer/MultiplayerTableConnection", "Prefabs/Table/Singleplayer/SingleplayerTableScene",
                     "Prefabs/Table/Tutorial/TutorialTableScene", "Prefabs/ModalWindow/Dialog", CupConnector })
            Hold<Marker>(path);
    }

    /// <summary>
    /// True once any instance of the named prefab has woken since the last SupplyLoadingScreen.
    /// </summary>
    static bool Loaded(string name) => Marker.Woken.Contains(name);

    [Fact]
    public void PreloadingRunsItsTasksAndOpensTheLobby()
    {
        SupplyLoadingScreen();
        bool finished = false;
        Harness.StartGame();
        // The listener is added after StartGame, which works here because loading finishes only
        // over later frames that RunUntil runs.
        Harness.Get<LoadingFinishedSignal>().AddListener(() => finished = true);
        Harness.RunUntil(() => finished, 600);

        // Groups in their sequence: modal windows, global services, asset holder, settings and top bar, lobby.
        var order = Marker.Woken;
        // The first three groups must wake in exactly this order.
        Assert.Equal(new[] { "ModalWindow", "GlobalServices", "AssetsHolder" }, order.Take(3));
        // Settings and top bar load in the same group, so their relative order is not fixed;
        // sorting makes the check order-free.
        Assert.Equal(new[] { "SettingsWindow", "TopBar" }, order.Skip(3).Take(2).OrderBy(x => x));
        // The lobby wakes sixth, only after the five before it.
        Assert.Equal("LobbyScene", order[5]);
        Assert.NotNull(Harness.Get<ModalWindowConstructor>());
        Assert.NotNull(Harness.Get<SoundSystem>());
    }

    [Fact]
    public void APreloaderTaskThatFailsStopsLoadingBeforeTheLobby()
    {
        // Two shop sprites of one name: the asset holder task throws and never completes.
        SupplyLoadingScreen(Resources.Load<Sprite>("Shop/cue"), Resources.Load<Sprite>("Shop/cue"));
        bool finished = false;
        Harness.StartGame();
        Harness.Get<LoadingFinishedSignal>().AddListener(() => finished = true);
        // Waits for the asset holder to wake; its task then throws.
        Harness.RunUntil(() => Loaded("AssetsHolder"), 600);
        // 120 more frames give any later task time to run if loading had wrongly gone on.
        for (int i = 0; i < 120; i++) EngineLoop.RunFrame();

        Assert.False(finished);
        Assert.False(Loaded("SettingsWindow") || Loaded("TopBar") || Loaded("LobbyScene"));
    }

    /// <summary>
    /// Looks up the app state model from the context on each access.
    /// </summary>
    static AppStateModel App => Harness.Get<AppStateModel>();

    /// <summary>Loading done and a guest logged in: the main lobby, as the player first sees it.</summary>
    void OpenLobby()
    {
        SupplyLoadingScreen();
        bool finished = false;
        Harness.StartGame();
        Harness.Get<LoadingFinishedSignal>().AddListener(() => finished = true);
        // Logging in before the wait lets the condition reach MAIN_LOBBY; loading finished alone
        // does not imply the lobby state.
        Harness.LoginAsGuest();
        // Both conditions must hold, so a state change that arrives early does not end the wait
        // before loading is done.
        Harness.RunUntil(() => finished && App.FSM.CurrentState == AppStates.MAIN_LOBBY);
        // The lobby's scene starts.
        EngineLoop.RunFrame();
    }

    /// <summary>A stake card of the lobby: its spawner puts the play button in and gives it the level's actions.</summary>
    LobbyButton StakeCard(LevelType level)
    {
        // The card prefab spawns the play button prefab as its sub-prefab.
        const string card = "Prefabs/Lobby/Cards/StakeCard", button = "Prefabs/Lobby/Cards/PlayButton";
        Hold<LobbyButton>(button);
        Hold<PrefabSpawner>(card, ("prefab", Resources.Load<GameObject>(button)));
        // The card's level decides the stake: for example, Level2 gives CurrentStake 2 in the card
        // test.
        Hold<LobbyChooseLevel>(card, ("Type", level));
        // The multiplayer-start action is attached by runtime type name.
        Hold(card, Game.GetType("Assets.Scripts.Billiards.Modules.Lobby.Card.LobbyStartMultiplayerGame"));
        // Instantiating through the injector injects the card and its sub-prefabs.
        var spawner = GameObjectHelper.InstantiateWithSubPrefabs(Resources.Load<GameObject>(card), Harness.Get<strange.extensions.injector.api.IInjector>());
        // One frame lets the spawner create the play button instance that the next line reads.
        EngineLoop.RunFrame();
        return spawner.GetComponent<PrefabSpawner>().CreatedInstance.GetComponent<LobbyButton>();
    }

    /// <summary>
    /// Finds an active instance by its clone name. It is null until the table prefab has been
    /// instantiated, which lets RunUntil poll it.
    /// </summary>
    static TableContextView Table(string name) => GameObject.Find(name + "(Clone)")?.GetComponent<TableContextView>();

    [Fact]
    public void LobbyStakeCardsPracticeTutorialAndTableCreation()
    {
        OpenLobby();
        bool preMatching = false;
        Harness.Get<OpenPreMatchingWindowSignal>().AddListener(() => preMatching = true);

        // Clicking a Level2 card sets the chosen level and the stake, then asks for the
        // pre-matching window.
        StakeCard(LevelType.Level2).OnClick();
        Assert.Equal(LevelType.Level2, Harness.Get<ChooseLevelModel>().ActualLevel);
        Assert.Equal(2, App.CurrentStake);
        Assert.True(preMatching);

        // Practice opens its table in its own context; back returns to the lobby.
        App.FSM.ChangeState(AppTransitions.BEGIN_TRAINING);
        Harness.RunUntil(() => Table("SingleplayerTableScene")?.context != null, 120);
        // Back from training returns to the main lobby straight away, as the next assertion checks
        // with no frames run.
        Harness.Get<LobbyBackButtonActionSignal>().Dispatch();
        Assert.Equal(AppStates.MAIN_LOBBY, App.FSM.CurrentState);

        // A player whose tutorial is not finished goes into it from the login.
        Harness.Get<LogoutRequestedSignal>().Dispatch();
        // Without this key the login counts as a player whose tutorial is unfinished, so it routes
        // into the tutorial table.
        PlayerPrefs.DeleteKey("TutorialFinished");
        Harness.LoginAsGuest();
        Harness.RunUntil(() => Table("TutorialTableScene")?.context != null, 120);
        Assert.Equal(AppStates.TUTORIAL, App.FSM.CurrentState);
        // Leaves the tutorial so the connection transition below starts from the lobby.
        App.FSM.ChangeState(AppTransitions.GO_BACK);

        App.FSM.ChangeState(AppTransitions.CONNECT_TO_TABLE);
        Harness.RunUntil(() => Table("MultiplayerTableConnection")?.context != null, 120);
    }

    /// <summary>
    /// Rows, traced: 1 heart and 1000 chips opens pre-matching; 0 hearts opens the hearts window; 0
    /// hearts and 50 chips still reports hearts, so hearts are checked first; 5 hearts and 99 chips
    /// reports coins, one short of 100.
    /// </summary>
    [Theory]
    [InlineData(1, 1000, null)]
    [InlineData(0, 1000, CurrencyType.HEARTS)]
    [InlineData(0, 50, CurrencyType.HEARTS)]
    [InlineData(5, 99, CurrencyType.COINS)]
    public void AStakeNeedsItsHeartsAndAHundredChips(long hearts, long chips, CurrencyType? lacking)
    {
        OpenLobby();
        // Which window the lobby asks for, not the windows themselves (theirs are the features' tests).
        Harness.Context.commandBinder.Bind<OpenCurrencyWindowSignal>();
        Harness.Context.commandBinder.Bind<OpenPreMatchingWindowSignal>();
        // The guest's currency is overwritten directly before the click.
        var currency = Harness.Get<PlayerGamestateModel>().PlayerInventoryModel.InGameCurrency;
        currency.Hearts.Value = hearts;
        currency.Gamechips.Value = chips;
        CurrencyType? opened = null;
        bool preMatching = false;
        // Only the currency type is recorded; the listener ignores the second argument.
        Harness.Get<OpenCurrencyWindowSignal>().AddListener((type, _) => opened = type);
        Harness.Get<OpenPreMatchingWindowSignal>().AddListener(() => preMatching = true);

        StakeCard(LevelType.Level1).OnClick();

        Assert.Equal(lacking, opened);
        // Pre-matching opens exactly when nothing is lacking.
        Assert.Equal(lacking == null, preMatching);
    }

    /// <summary>A second player on a plain connection to the server stand-in; At gives its connection to a location.</summary>
    sealed class Rival : IDisposable
    {
        readonly TcpClient tcp;
        readonly StreamReader reader;
        readonly StreamWriter writer;
        readonly JsonNode login;
        public readonly int Id;

        /// <summary>
        /// With no login given, a fresh guest login uses a unique guest id, so every Rival is a
        /// distinct user. At passes an existing login to open another connection for the same user.
        /// </summary>
        public Rival(JsonNode login = null, string location = null)
        {
            // Blocks on the HTTP reply, and the login JSON is kept in both the parameter and the
            // field.
            this.login = login ??= JsonNode.Parse(new HttpClient().PostAsync("http://127.0.0.1:18085/mobile/android-guest/",
                new FormUrlEncodedContent(new Dictionary<string, string> { ["guest_id"] = "rival-" + Guid.NewGuid() })).Result.Content.ReadAsStringAsync().Result);
            Id = (int)login["user_id"];
            // The socket port comes from the login reply. The 5000 ms receive timeout makes a Read
            // with no matching message fail instead of hanging the test.
            tcp = new TcpClient("127.0.0.1", int.Parse((string)login["port"])) { ReceiveTimeout = 5000 };
            reader = new StreamReader(tcp.GetStream());
            // AutoFlush with "\n" puts each message on the wire as one line right away, which is
            // how Read splits messages.
            writer = new StreamWriter(tcp.GetStream()) { AutoFlush = true, NewLine = "\n" };
            // The hello carries user id and session id; "loc" is added only for a connection at a
            // given location.
            var hello = new JsonObject { ["t"] = "login", ["uid"] = Id, ["sid"] = (string)login["sid"] };
            if (location != null) hello["loc"] = location;
            writer.WriteLine(hello.ToJsonString());
            // The first line back must acknowledge the login, or construction fails.
            Assert.Contains("login_ok", reader.ReadLine());
        }

        /// <summary>
        /// A second connection at the location with the same session. The caller disposes it
        /// separately from this one.
        /// </summary>
        public Rival At(string location) => new Rival(login, location);

        /// <summary>
        /// params is sent as a JSON string nested inside the message. For example,
        /// Send("find_game", {table_id:1}) writes
        /// {"t":"logic","name":"find_game","params":"{\"table_id\":1}"}.
        /// </summary>
        public void Send(string name, JsonObject args) =>
            writer.WriteLine(new JsonObject { ["t"] = "logic", ["name"] = name, ["params"] = args.ToJsonString() }.ToJsonString());

        /// <summary>
        /// Discards lines whose name differs and returns the parsed params of the first match, so
        /// earlier unrelated messages are lost to later Reads.
        /// </summary>
        public JsonNode Read(string name)
        {
            for (;;)
            {
                var message = JsonNode.Parse(reader.ReadLine());
                if ((string)message["name"] == name) return JsonNode.Parse((string)message["params"]);
            }
        }

        /// <summary>
        /// The reader and writer share the client's stream; disposing the client closes that
        /// connection.
        /// </summary>
        public void Dispose() => tcp.Dispose();
    }

    static int MyId => Harness.Get<PlayerGamestateModel>().PlayerSocialModel.ID;

    /// <summary>The lobby's matchmaking for a level, until the server has the player waiting.</summary>
    static void SearchFor(LevelType level)
    {
        bool searching = false;
        Harness.Get<FindGameSearchingSignal>().AddOnce(() => searching = true);
        Harness.Get<ChooseLevelModel>().ActualLevel = level;
        App.CurrentStake = (int)level;
        App.FSM.ChangeState(AppTransitions.PROCEED_TO_MATCHING);
        Harness.RunUntil(() => searching);
    }

    [Fact]
    public void MatchingFindsAnOpponentThroughTheServerAndConnectsToTheTable()
    {
        OpenLobby();
        // The rival connects before the search so it can be matched as soon as it asks.
        using var rival = new Rival();
        SearchFor(LevelType.Level1);
        Assert.True(Loaded("Matchmaking"));

        rival.Send("set_social_info", new JsonObject { ["nick"] = "Rival" });
        // Table 1 matches the Level1 search above; the rival's own reply must name this player as
        // its opponent.
        rival.Send("find_game", new JsonObject { ["table_id"] = 1 });
        var match = rival.Read("find_game");
        Assert.Equal("success", (string)match["status"]);
        Assert.Equal(MyId, (int)match["opponent_id"]);
        // The matching screen shows the opponent the server found.
        var opponent = Harness.Get<Assets.Scripts.ActionPool.Player.PlayerInfoModel>("OpponentPlayerInfoModel");
        Harness.RunUntil(() => opponent.UserID.Value == rival.Id, 100);
        Assert.Equal("Rival", opponent.Nickname.Value);

        // The opponent is shown for 3 s, then the table connection starts.
        Harness.RunUntil(() => App.FSM.CurrentState == AppStates.CONNECTING_TO_TABLE, 400);
        var connection = Harness.Get<TableConnectionModel>();
        Assert.Equal(rival.Id, connection.OpponentUserID);
        // The table connection uses the location the server gave the rival.
        Assert.Equal((string)match["location_id"], connection.Location);
        Harness.RunUntil(() => Table("MultiplayerTableConnection")?.context != null, 120);
    }

    [Fact]
    public void CancellingMatchingTakesThePlayerOutOfTheServerQueue()
    {
        OpenLobby();
        SearchFor(LevelType.Level2);

        Harness.Get<LobbyBackButtonActionSignal>().Dispatch();
        Assert.Equal(AppStates.MAIN_LOBBY, App.FSM.CurrentState);
        // Frames plus short sleeps give the queue exit time to reach the server before the rival
        // asks.
        for (int i = 0; i < 30; i++) { EngineLoop.RunFrame(); System.Threading.Thread.Sleep(2); } // the exit on its way

        using var rival = new Rival();
        rival.Send("find_game", new JsonObject { ["table_id"] = 2 });
        // "searching" at table 2 means nobody was left waiting there, so this player left the
        // queue.
        Assert.Equal("searching", (string)rival.Read("find_game")["status"]);
    }

    /// <summary>Friend matching that the challenge starts ends at the table with the friend.</summary>
    static void ConnectsToTheChallengeWith(int friend)
    {
        // Waits for the table connection state first, then for the opponent id, which may be set
        // afterwards.
        Harness.RunUntil(() => App.FSM.CurrentState == AppStates.CONNECTING_TO_TABLE, 200);
        Harness.RunUntil(() => Harness.Get<TableConnectionModel>().OpponentUserID == friend, 200);
        Assert.Equal(Assets.Scripts.ActionPool.Analytics.Helper.MatchTypes.Challenge, Harness.Get<TableConnectionModel>().MatchType);
    }

    [Fact]
    public void AnInviteFromAnOpponentWaitsForTheIdleLobbyAndAcceptingItStartsTheChallenge()
    {
        OpenLobby();
        using var rival = new Rival();
        var queue = Harness.Get<LobbyNotificationManagerModel>();
        InviteFromOponentNotification shown = null;
        Harness.Get<NewNotificationSignal<InviteFromOponentNotification>>().AddListener(n => shown = n);

        // A new player's lobby opens with the daily bonus once the server has told of it; with that closed the lobby is idle.
        Harness.RunUntil(() => Harness.Get<DailyBonusModel>().HasBonusToCollect, 300);
        for (int i = 0; i < 60; i++) EngineLoop.RunFrame();
        Harness.Get<CloseAllWindowsSignal>().Dispatch();
        rival.Send("invite_oponent", new JsonObject { ["oponent_id"] = MyId });
        // The invite is queued while the window is not yet shown.
        Harness.RunUntil(() => queue.Count == 1, 200);
        Assert.Null(shown);
        // Shown 5 s after it came.
        Harness.RunUntil(() => shown != null, 400);
        Assert.Equal(rival.Id, shown.OponentId);
        // Showing the invite removes it from the queue.
        Assert.Equal(0, queue.Count);

        // One frame so the dialog's buttons exist before GREEN is found.
        EngineLoop.RunFrame();
        GameObject.Find("GREEN(Clone)").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(MyId, (int)rival.Read("challenge")["opponent_id"]);
        ConnectsToTheChallengeWith(rival.Id);
    }

    [Fact]
    public void AFriendChallengedFromTheLobbyAcceptsAndBothGoToTheTable()
    {
        OpenLobby();
        using var rival = new Rival();
        // The friend must be among the playing friends before the button can challenge them.
        Harness.Get<PlayerFriendsModel>().PlayingFriends[rival.Id] = new FriendSocialModel { ID = rival.Id, Nickname = "Rival", UID = "", AvatarURL = "" };
        var challenge = new GameObject("Challenge").AddComponent<FriendChallengeButton>();
        challenge.friendID = rival.Id;
        // One frame lets the new button be injected before the click.
        EngineLoop.RunFrame();

        challenge.OnClick();
        Assert.Equal(MyId, (int)rival.Read("invite_oponent")["oponent_id"]);
        rival.Send("accept_invite", new JsonObject { ["oponent_id"] = MyId });
        ConnectsToTheChallengeWith(rival.Id);
        // Created outside Marker's tracking, so the test destroys it itself.
        UnityEngine.Object.DestroyImmediate(challenge.gameObject);
    }

    [Fact]
    public void TheSocialFriendsListPutsEachFriendAmongEitherThePlayingOrTheNotPlaying()
    {
        // No login is needed; parsing works on the context alone.
        Harness.StartGame();
        var friends = Harness.Get<PlayerFriendsModel>();
        // The first entry has a user id and is keyed by the integer 42 among the playing friends.
        // The second has a null id and is keyed by its uid among the non-playing friends.
        Harness.Get<ParseSocialFriendsSignal>().Dispatch(new JSON("""
            [{"user_id": "42", "user_uid": "uid42", "display_name": "Ann", "country": "PL", "pic": ""},
             {"user_id": null, "user_uid": "uid7", "display_name": "Bob", "country": "GB", "pic": ""}]
            """));
        Assert.Equal(new[] { 42 }, friends.PlayingFriends.Keys);
        Assert.Equal(new[] { "uid7" }, friends.NotPlayingFriends.Keys);
    }

    [Fact]
    public void FriendsRankingsListThePlayingFriendsOnceTheServerSentTheWinnings()
    {
        OpenLobby();
        // Friend 42 is added directly so the rankings have a playing friend to list.
        Harness.Get<PlayerFriendsModel>().PlayingFriends[42] = new FriendSocialModel { ID = 42, Nickname = "Friend" };
        var rankings = Harness.Get<FriendsRankingListModel>();
        bool parsed = false;
        Harness.Get<FinishedParsingTotalWinningsSignal>().AddListener(() => parsed = true);

        // The lobby's rankings button: the rankings window shows and the server is asked.
        Harness.Get<ShowFriendsRankingsSignal>().Dispatch();
        Harness.RunUntil(() => parsed, 200);

        Assert.Equal(Window.RANKINGS, Harness.Get<WindowManagerModel>().CurrentActiveWindow());
        // Only the playing friend is listed, once the winnings have been parsed.
        Assert.Equal(new[] { 42 }, rankings.FriendRankingList);
    }

    [Fact]
    public void EnteringACupSubscribesAtTheServerAndShowsItsPlayersAndBracket()
    {
        using var rival = new Rival();
        // Stake 3; the rival subscribed first, so the cup already holds both players.
        var sub = EnterCupWith(rival, 3);

        var cup = Harness.Get<CupModel>();
        Assert.Equal(new[] { rival.Id, MyId }.OrderBy(x => x), cup.PlayersStatus.Players.Keys.OrderBy(x => x));
        Assert.True(cup.PlayersStatus.Players[MyId].Connected);
        // Eight places: four first-round matches, two semi-finals, the final; the two who came meet first.
        Assert.Equal(7, cup.PlayersStatus.Cups.Count);
        // In round 0 this player is in row 0 facing the rival, and has no slot in round 1 yet.
        var first = cup.PlayersStatus.GetSlotWithPlayerID(MyId, 0);
        Assert.Equal((0, rival.Id), (first.Row, first.LeftPlayerId));
        Assert.Null(cup.PlayersStatus.GetSlotWithPlayerID(MyId, 1));
        Assert.True(cup.mainPlayerStillInPlay);

        // A member's match report reaches everyone at the cup, with the round it is of.
        GameplayInCup report = null;
        Harness.Get<CupGameplayUpdateSignal>().AddListener(r => report = r);
        // The report goes out from the rival's connection at the cup's location.
        using var atCup = rival.At(sub);
        atCup.Send("gameplay_status_update", new JsonObject { ["location"] = "pool8-x", ["current_id"] = rival.Id, ["balls"] = new JsonArray(1, 8),
            ["players"] = new JsonArray(new JsonObject { ["player_id"] = rival.Id, ["player_side"] = 1 }, new JsonObject { ["player_id"] = MyId, ["player_side"] = 2 }) });
        Harness.RunUntil(() => report != null, 300);
        // The report comes back with round 0, matching the slot found above.
        Assert.Equal((rival.Id, 0), (report.CurrentId, report.Round));
        Assert.Equal(new[] { 1, 8 }, report.Balls);
        Assert.True(first.IsGameStarted);
        Assert.Same(report, first.lastStatus);
    }

    /// <summary>The rival subscribes to the stake's cup, then this player enters it as the lobby's cup choice does: the cup
    /// table selection, then the cup of the stake chosen there. Returns the cup's location.</summary>
    string EnterCupWith(Rival rival, int stake)
    {
        OpenLobby();
        // The cup connector prefab needs its controller before the cup is entered.
        Hold<CupConnectionController>(CupConnector);
        rival.Send("subscribe_to_tournament_req", new JsonObject { ["table_id"] = stake });
        // The tournament id the server returns is the cup's location, which At uses.
        var sub = (string)rival.Read("subscribe_to_tournament_req")["tournament_id"];
        bool updated = false;
        // The listener is added before the transitions so the first players update is not missed.
        Harness.Get<PlayersStatusUpdateSignal>().AddListener(() => updated = true);
        // Order matters: cup mode first, then the stake, then matching into that stake's cup.
        App.FSM.ChangeState(AppTransitions.SELECT_CUP_MODE);
        App.CurrentStake = stake;
        App.FSM.ChangeState(AppTransitions.PROCEED_TO_MATCHING_CUP);
        Harness.RunUntil(() => updated, 300);
        return sub;
    }

    [Fact]
    public void LeavingTheCupMatchingAsksFirstWhetherToLeaveTheCup()
    {
        using var rival = new Rival();
        EnterCupWith(rival, 2);
        WindowContentVO question = null;
        Harness.Get<ShowWindowSignal>().AddListener(w => question = w);
        Harness.Get<BackButtonPressedSignal>().Dispatch();
        // Back only asks: the state stays in cup matching while a modal shows.
        Assert.Equal((AppStates.MATCHING_CUP_PLAYERS, Window.MODAL), (App.FSM.CurrentState, question.Type));
        Assert.Contains(question.GameObject.GetComponentsInChildren<VocabularyTextSetter>(), t => t.IDS == "IDS_CONFIRM_LEAVE_CUP");
    }

    [Fact]
    public void TheTwoPlayersOfACupSlotPlayATournamentGameWhoseWinnerTheCupLearns()
    {
        using var rival = new Rival();
        var sub = EnterCupWith(rival, 4);

        // Both players of the first slot are at the cup: each is sent to their table, this player as the cup's match.
        using var atCup = rival.At(sub);
        var game = atCup.Read("find_game");
        Harness.RunUntil(() => App.FSM.CurrentState == AppStates.CONNECTING_TO_TABLE, 300);
        var match = Harness.Get<TableConnectionModel>();
        Assert.Equal((Assets.Scripts.ActionPool.Analytics.Helper.MatchTypes.Tournament, (string)game["location_id"], rival.Id), (match.MatchType, match.Location, match.OpponentUserID));

        // The rival gives the table game up: the cup's connection takes in the winner the cup tells of, into the cup's model.
        WinnersInCup winner = null;
        Harness.Get<NewWinnerInCupSignal>().AddListener(w => winner = w);
        // The rival joins the table location this player was sent to, then gives up there.
        using var atTable = rival.At(match.Location);
        atTable.Send("surrender", new JsonObject());
        Harness.RunUntil(() => winner != null, 300);
        // The rival's own notice is read to compare the winner and round against what the cup
        // model took in.
        var told = atCup.Read("new_winner");
        Assert.Equal(((int)told["winner_id"], (int)told["round_id"]), (winner.Winner, winner.Round));
        Assert.Contains(winner, Harness.Get<CupModel>().PlayersStatus.Winners);
    }

    [Fact]
    public void TheCueBoughtWindowShowsTheBoughtCue()
    {
        OpenLobby();
        // The last cue in the config is used as the bought cue.
        var id = Harness.Get<ConfigModel>().CueView.Last().id;
        Hold<CueSpawner>(ResourcePath.CUE_BOUGHT_WINDOW, ("cue_ID", id));
        // Instantiated through the injector, then one frame lets the spawner create the cue.
        var window = GameObjectHelper.InstantiateWithSubPrefabs(Resources.Load<GameObject>(ResourcePath.CUE_BOUGHT_WINDOW), Harness.Get<strange.extensions.injector.api.IInjector>());
        EngineLoop.RunFrame();

        var cue = window.GetComponent<CueSpawner>().Cue;
        Assert.Same(window.transform, cue.transform.parent);
        // The spawned cue sits under the window and is scaled by 250 on each axis.
        Assert.Equal(new Vector3(250f, 250f, 250f), cue.transform.localScale);
        UnityEngine.Object.DestroyImmediate(window);
    }
}
