using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using ActionPool.Editor;
using ActionPoolPhysics;
using Assets.Scripts.ActionPool.Helpers;
using Assets.Scripts.ActionPool.PhysicsEvents.Actions;
using Assets.Scripts.ActionPool.PhysicsEvents.Facades;
using Assets.Scripts.ActionPool.PowerUp;
using Assets.Scripts.Billiards.App;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Lobby;
using Assets.Scripts.Billiards.Modules.Lobby.GameConfig;
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using Assets.Scripts.Billiards.Modules.Settings;
using Assets.Scripts.Billiards.Modules.Table;
using Assets.Scripts.Billiards.Modules.Table.Balls;
using Assets.Scripts.Billiards.Modules.Table.Chat;
using Assets.Scripts.Billiards.Modules.Table.Context;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation;
using Assets.Scripts.Billiards.Modules.Table.Notifications;
using Assets.Scripts.Billiards.Modules.Table.PowerUp;
using Assets.Scripts.Billiards.Modules.Table.Services;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Billiards.Modules.Table.SignalsData;
using Assets.Scripts.Common.Helpers;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests;

public class TableTests : IDisposable
{
    readonly List<UnityEngine.Object> supplied = new List<UnityEngine.Object>();

    public void Dispose()
    {
        supplied.ForEach(UnityEngine.Object.DestroyImmediate);
        Harness.TakeOffSupplied();
    }

    static T Hold<T>(GameObject holder) where T : Component => Harness.Supply<T>(holder);

    T Supplied<T>(T o) where T : UnityEngine.Object
    {
        supplied.Add(o);
        return o;
    }

    GameObject Child(GameObject parent, string name, float x = 0, float y = 0)
    {
        var go = Supplied(new GameObject(name));
        go.transform.SetParent(parent.transform);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static void Set(object o, string field, object value) => Harness.Set(o, field, value);

    /// <summary>A fresh game with its app's global services, as the preloader instantiates and binds them from their prefab.</summary>
    void StartGame(bool login)
    {
        for (TableContextView old; (old = UnityEngine.Object.FindObjectOfType<TableContextView>()) != null;) UnityEngine.Object.DestroyImmediate(old.gameObject);
        Harness.StartGame();
        if (login)
        {
            Harness.LoginAsGuest();
            // Sounds off in the player's settings: the preloader's sound clips are not supplied.
            Harness.Get<Assets.Scripts.Billiards.App.Services.Player.IPlayerService>().SetSettings(false, false, true, true);
        }
        Harness.Get<SettingsModel>().SoundEnabled.Value = false;
        Harness.Get<ChooseLevelModel>().ActualLevel = LevelType.Level1;
        var services = Resources.Load<GameObject>(ResourcePath.APPLICATION + "GlobalServices");
        Hold<SoundSystem>(services);
        GameObjectHelper.BindInstances(GameObjectHelper.InstantiateWithSubPrefabs(services, Harness.Get<IInjector>()));
    }

    /// <summary>The app's pool, as the global services hold it: its pool prefab holds the pooled instances.</summary>
    static void SupplyPool()
    {
        var pool = Resources.Load<GameObject>(ResourcePath.APPLICATION + "Pool");
        Set(Hold<Pool>(pool), "pooledObjectsHolder", pool);
        Hold<PoolGlobal>(Resources.Load<GameObject>(ResourcePath.APPLICATION + "GlobalServices")).basePoolPrefab = pool;
    }

    /// <summary>Spawns a prefab into the table from the app's pool as a pool spawner does, its initializers beside it; the pool hands
    /// the instance out, injected by the table, on the next frame.</summary>
    GameObject Spawn(IInjectionBinder table, GameObject prefab, Action<GameObject> initializers = null)
    {
        var spawner = Child(UnityEngine.Object.FindObjectOfType<TableContextView>().gameObject, prefab.name);
        Hold<PoolSpawnerNew>(spawner).PrefabToInstantiate = prefab;
        initializers?.Invoke(spawner);
        GameObjectHelper.InjectAndSpawnSubPrefabs(spawner, table.injector);
        EngineLoop.RunFrame();
        return spawner.transform.GetChild(0).gameObject;
    }

    static IInjectionBinder TableContext() => ((MVCSContext)UnityEngine.Object.FindObjectOfType<TableContextView>().context).injectionBinder;

    /// <summary>Opens the practice table as the lobby does. Its prefab holds the context view, physics initializer and updater, the objects
    /// the scripts find by name, and the top-left pocket's view (its id, a collision facade, an action hiding its glow); the test plays
    /// the ball spawner's part: a view per physics ball in the "AllBalls" collection.</summary>
    IInjectionBinder OpenPractice(bool login = false)
    {
        StartGame(login);
        var prefab = Resources.Load<GameObject>("Prefabs/Table/Singleplayer/SingleplayerTableScene");
        Hold<TableContextView>(prefab).TypeOfGame = TypeOfGame.SINGLEPLAYER;
        Hold<InitializerSingelPlayer>(prefab);
        Hold<SimulationUpdater>(prefab);
        Child(prefab, "Cue");
        Child(prefab, "DragArea");
        var pocket = Child(prefab, "Pocket7");
        Hold<EditorHole>(pocket).ID = 7;
        Set(Hold<OnCollisionFacade>(pocket), "setIdObject", pocket);
        Set(Hold<DeactiveObjectActionPhysics>(pocket), "ToDelete", Child(pocket, "Glow"));
        Harness.Get<OpenPracticeSignal>().Dispatch();

        var table = TableContext();
        foreach (var model in table.GetInstance<PhysicsEngine>().Balls)
        {
            var ball = new GameObject(model.BallType == PoolPhysics.Balls.BallType.CueBall ? "White" : "Ball").AddComponent<BallController>();
            ball.transform.SetParent(UnityEngine.Object.FindObjectOfType<TableContextView>().transform);
            Set(ball, "toRotate", Child(ball.gameObject, "Mesh"));
            table.injector.Inject(ball);
            ball.Model = model;
            table.GetInstance<BallsCollection>("AllBalls").AddBall(ball);
        }
        Harness.RunUntil(() => table.GetInstance<InputEnabledModel>().IsEnabled, 120);
        return table;
    }

    /// <summary>Aims at a point and strikes as the cue does: MakeShoot, then AfterShoot once the cue's animation ends.</summary>
    static void Strike(IInjectionBinder table, double x, double y, double force)
    {
        var physics = table.GetInstance<PhysicsEngine>();
        var cue = table.GetInstance<GameplayCueModel>();
        cue.Alpha = -Math.Atan2(y - physics.Balls[0].Y, x - physics.Balls[0].X);
        cue.Force.Value = force;
        table.GetInstance<MakeShootSignal>().Dispatch();
        table.GetInstance<AfterShootSignal>().Dispatch();
        // The simulation follows real time at SimRate steps a second; faster here.
        physics.SimRate = 20000;
    }

    static void RunUntilTurnEnds(IInjectionBinder table) => Harness.RunUntil(() => table.GetInstance<TableModel>().TableState == TableStates.Move, 2000);

    [Fact]
    public void PracticeGame()
    {
        var table = OpenPractice();
        var physics = table.GetInstance<PhysicsEngine>();
        var collided = 0;
        table.GetInstance<BallColidedSignal>().AddListener(_ => collided++);
        var apex = physics.Balls[2];
        var (x, y) = (apex.X, apex.Y);
        Strike(table, x, y, 0.8);
        Assert.Equal(TableStates.Simulation, table.GetInstance<TableModel>().TableState);
        RunUntilTurnEnds(table);
        Assert.True(collided > 0);
        Assert.NotEqual((x, y), (apex.X, apex.Y));
        Assert.Equal(1, table.GetInstance<TableModel>().RoundId);
        // The shot's history: the white ball first hit the apex ball.
        var history = new JSON(physics.GetBallLogic())["Logic"]["Balls"][0]["History"][0];
        Assert.Equal(("BALL", 3), (history["HitType"].str, (int)history["Id"].n));
    }

    [Fact]
    public void ABallPositionedThroughTheSignalMovesToItsNewSpot()
    {
        var table = OpenPractice();
        var white = table.GetInstance<BallsCollection>("AllBalls").Balls.First(b => b.Model.Model.Id == 1);
        // The pool hands the ball out, as the ball spawner's pool does.
        white.StartAfterPool();
        table.GetInstance<PositionBallSignal>().Dispatch(1, new Vector2(0.3f, 0.2f), "");
        EngineLoop.RunFrames(40);
        Assert.Equal((0.3, 0.2), (Math.Round(white.Model.X, 3), Math.Round(white.Model.Y, 3)));
        Assert.Equal((0.3f, -0.2f), (white.transform.localPosition.x, white.transform.localPosition.y));
    }

    [Fact]
    public void PocketCollisionReachesTheFacadeAndItsAction()
    {
        var table = OpenPractice();
        var glow = GameObject.Find("Glow");
        Strike(table, -1.03, 0.53, 0.5);
        RunUntilTurnEnds(table);
        Assert.False(glow.activeSelf);
        // The pocketed white ball is back on the table for the next shot.
        Assert.False(table.GetInstance<PhysicsEngine>().Balls[0].IsEliminated);
    }

    [Fact]
    public void PowerShotRaisesTheCueBallsPowerForOneShot()
    {
        // The power-shot comet: a spawner on the table shows it from the app's pool.
        SupplyPool();
        var comet = Resources.Load<GameObject>("Prefabs/Table/PowerUps/PowerShotComet");
        Hold<PowerShotController>(comet);
        Hold<PoolSpawnerNew>(Child(Resources.Load<GameObject>("Prefabs/Table/Singleplayer/SingleplayerTableScene"), "PowerShot")).PrefabToInstantiate = comet;
        // Logged in, the player has the power-ups of the game config from the server.
        var table = OpenPractice(login: true);
        PowerUpUsedVO used = null;
        table.GetInstance<PowerUpUsedSignal>().AddListener(vo => used = vo);
        var powerUps = table.GetInstance<TablePowerUpsModel>();
        var white = table.GetInstance<PhysicsEngine>().Balls[0];

        var vo = new PowerUpUsedVO { PlayerId = Harness.Get<PlayerGamestateModel>().PlayerSocialModel.ID, PowerUpId = PowerUpType.POWER_SHOOT };
        table.GetInstance<TryToUsePowerUpSignal>().Dispatch(vo);
        Assert.Same(vo, used);
        Assert.True(powerUps.PowerShotActive.Value);
        Assert.Equal(3u, white.Power);
        var slot = powerUps.GetPowerUpSlot(0);
        // The config's cooldown in milliseconds, counted by the slot in seconds.
        Assert.Equal((1f, 30f), (slot.GetRemainingRounds(), slot.GetRemainingTime()));

        Strike(table, 0.5, 0, 0.5);
        Assert.False(powerUps.PowerShotActive.Value);
        RunUntilTurnEnds(table);
        Assert.Equal(1u, white.Power);
        Assert.Equal(0, slot.GetRemainingRounds());
    }

    [Fact]
    public void TableEditorNumbersItsPiecesGroupByGroup()
    {
        var root = Supplied(new GameObject("EditorTable"));
        var table = root.AddComponent<EditorTableDescription>();
        var groups = new[] { "Bands", "Surface", "Holes", "ForceFields", "VectorConstForceFields", "Teleports", "Exploders" }.ToDictionary(g => g, g => Child(root, g));
        foreach (var group in groups) Set(table, group.Key, group.Value);
        Set(table, "GenerationID", root.AddComponent<EditorGenerationID>());
        var exploder = Hold<EditorExploder>(Child(groups["Exploders"], "Exploder"));
        var hole = Hold<EditorHole>(Child(groups["Holes"], "Hole"));
        var bands = new[] { Hold<EditorBand>(Child(groups["Bands"], "Band")), Hold<EditorBand>(Child(groups["Bands"], "Band")) };

        table.BeforStartSerilization();
        table.BeforStartSerilization();

        Assert.Equal((1u, 2u, 3u, 4u), (bands[0].ID, bands[1].ID, hole.ID, exploder.ID));
    }

    /// <summary>The opponent: another guest of the game server stand-in on its own lobby and table connections, striking with its own
    /// physics as another game would.</summary>
    internal sealed class Opponent
    {
        public readonly int Id;
        readonly string sid;
        readonly StreamWriter lobby;
        StreamWriter table;
        readonly ConcurrentQueue<(string name, JsonNode data)> lobbyInbox = new(), tableInbox = new(), cupInbox = new();

        public Opponent(bool search = true)
        {
            using var http = new System.Net.Http.HttpClient();
            var form = new System.Net.Http.FormUrlEncodedContent(new Dictionary<string, string> { ["guest_id"] = "opponent-" + Guid.NewGuid() });
            var login = JsonNode.Parse(http.PostAsync("http://127.0.0.1:18085/mobile/android-guest/", form).Result.Content.ReadAsStringAsync().Result);
            (Id, sid) = ((int)login["user_id"], (string)login["sid"]);
            lobby = Connect("gs", "1", lobbyInbox);
            if (search)
                Send(lobby, "find_game", new JsonObject { ["game_id"] = "pool8", ["table_id"] = 1 }.ToJsonString());
        }

        StreamWriter Connect(string key, string target, ConcurrentQueue<(string, JsonNode)> inbox)
        {
            var stream = new System.Net.Sockets.TcpClient("127.0.0.1", 18086).GetStream();
            var reader = new StreamReader(stream);
            var writer = new StreamWriter(stream) { AutoFlush = true, NewLine = "\n" };
            writer.WriteLine(new JsonObject { ["t"] = "login", ["uid"] = Id, ["sid"] = sid, ["gid"] = 1, [key] = target }.ToJsonString());
            new System.Threading.Thread(() =>
            {
                try
                {
                    for (string line; (line = reader.ReadLine()) != null;)
                        if (JsonNode.Parse(line) is var m && (string)m["t"] == "logic") inbox.Enqueue(((string)m["name"], JsonNode.Parse((string)m["params"])));
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException) { }
            }) { IsBackground = true }.Start();
            return writer;
        }

        static void Send(StreamWriter w, string name, string json) => w.WriteLine(new JsonObject { ["t"] = "logic", ["name"] = name, ["params"] = json }.ToJsonString());

        public void JoinTable(string location) => table = Connect("loc", location, tableInbox);
        public void LeaveTable() => table.Close();
        public void Surrender() => Send(table, "surrender", "");
        public void Rematch() => Send(lobby, "rematch", "");

        /// <summary>Joins the open cup of the first stake, and connects to its location.</summary>
        public string JoinCup()
        {
            Send(lobby, "subscribe_to_tournament_req", new JsonObject { ["table_id"] = 1 }.ToJsonString());
            var location = (string)NextLobby("subscribe_to_tournament_req")["tournament_id"];
            Connect("loc", location, cupInbox);
            return location;
        }

        public JsonNode Next(string name) => Next(tableInbox, name);
        public JsonNode NextLobby(string name = "find_game") => Next(lobbyInbox, name);
        public JsonNode NextInCup(string name) => Next(cupInbox, name);

        static JsonNode Next(ConcurrentQueue<(string name, JsonNode data)> inbox, string name)
        {
            JsonNode found = null;
            Harness.RunUntil(() => { while (found == null && inbox.TryDequeue(out var m)) if (m.name == name) found = m.data; return found != null; }, 1000);
            return found;
        }

        /// <summary>Strikes its white ball with values rounded as the game rounds them, sends the strike and simulates it; the ball logic
        /// goes once the other table has played it too.</summary>
        public PoolEngine Strike(PoolEngine engine, double alpha, double force, int moveId)
        {
            var strike = new JsonObject { ["alpha"] = alpha, ["ang"] = 0, ["ball_hit_x"] = 0, ["ball_hit_y"] = 0, ["force"] = force, ["spin_force"] = force, ["game_move_id"] = moveId, ["hit"] = 1 };
            Send(table, "table_cue_hit", strike.ToJsonString());
            engine.Strike(alpha, 0, 0, 0, force, force, 1);
            while (!engine.SimulateStep()) { }
            return engine;
        }

        public void SendBallLogic(PoolEngine engine, int moveId) =>
            Send(table, "ball_logic", new JSON { ["Logic"] = engine.Board.SerializeLogic(), ["Board"] = engine.Board.Serialize(), ["game_move_id"] = new JSON(moveId) }.Print(false));
    }

    /// <summary>Matches this player with the opponent through the server, as the lobby does, and opens the table at their location. The
    /// connection prefab holds the context view and its controller, the table scene prefab the updater and named objects. The opponent
    /// searched first, so it sits at side 0 and breaks.</summary>
    (IInjectionBinder table, Opponent opponent) StartMultiplayer(bool cup = false)
    {
        StartGame(login: true);
        var connection = Resources.Load<GameObject>(ResourcePath.MULTIPLAYER_TABLE_CONNECTION);
        Hold<TableContextView>(connection).TypeOfGame = TypeOfGame.MULTIPLAYER;
        Hold<MultiplayerTableController>(connection);
        var scene = Resources.Load<GameObject>(ResourcePath.MULTIPLAYER_TABLE);
        Hold<SimulationUpdater>(scene);
        foreach (var name in new[] { "Cue", "DragArea", "DragBaseArea" }) Child(scene, name);

        var opponent = new Opponent(search: !cup);
        var match = Harness.Get<TableConnectionModel>();
        if (cup)
        {
            // The opponent is at the cup of the first stake; this player enters it as the lobby's cup choice does, through the cup
            // connector (its prefab, loaded untyped) that the subscription makes. The cup sends both players of the slot to their table.
            Hold<Assets.Scripts.Billiards.Modules.Cup.CupConnectionController>((GameObject)Resources.Load("Prefabs/Lobby/Cup/CupConnector"));
            opponent.JoinCup();
            var app = Harness.Get<AppStateModel>();
            app.FSM.ChangeState(AppTransitions.SELECT_CUP_MODE);
            app.CurrentStake = 1;
            app.FSM.ChangeState(AppTransitions.PROCEED_TO_MATCHING_CUP);
            Harness.Get<EnterTournamentSignal>().Dispatch();
            Harness.RunUntil(() => app.FSM.CurrentState == AppStates.CONNECTING_TO_TABLE, 300);
        }
        else
        {
            Assert.Equal("searching", (string)opponent.NextLobby()["status"]);
            Harness.Get<Assets.Scripts.Billiards.App.Services.FindGame.IFindGameService>().FindGame();
            var found = opponent.NextLobby();
            // What the matching screen keeps of the match for the table.
            match.Location = (string)found["location_id"];
            match.OpponentUserID = opponent.Id;
            match.TableConfig = Harness.Get<ConfigModel>().TableConfigs.TableConfigs[1];
        }
        Harness.Get<CreateTableSignal>().Dispatch();
        opponent.JoinTable(match.Location);

        var table = TableContext();
        var model = table.GetInstance<TableModel>();
        Harness.RunUntil(() => model.PlayerTurnID.Value == opponent.Id && table.GetInstance<PhysicsEngine>().Balls.Count > 0, 600);
        Assert.Equal(1, model.PlayerSide);
        table.GetInstance<PhysicsEngine>().SimRate = 20000;
        return (table, opponent);
    }

    /// <summary>The opponent strikes on its own table; this table replays the strike from the server's message, then gets the
    /// opponent's ball logic.</summary>
    static PoolEngine OpponentsShot(IInjectionBinder table, Opponent opponent, PoolEngine engine, double alpha, double force)
    {
        var stopped = false;
        table.GetInstance<SimulationStopSignal>().AddListener(() => stopped = true);
        var model = table.GetInstance<TableModel>();
        opponent.Strike(engine, alpha, force, model.GameMoveId);
        Harness.RunUntil(() => stopped, 2000);
        opponent.SendBallLogic(engine, model.GameMoveId);
        return engine;
    }

    /// <summary>The opponent strikes away from every ball, a foul on which the server gives this player the turn.</summary>
    static PoolEngine OpponentFouls(IInjectionBinder table, Opponent opponent)
    {
        var engine = OpponentsShot(table, opponent, new PoolEngine(ChooseLevelModel.GetDescriptionForLevel(LevelType.Level1)), 3.14159, 0.2);
        Harness.RunUntil(() => table.GetInstance<TableModel>().IsMyTurn(), 300);
        return engine;
    }

    /// <summary>The opponent gives the game up; returns the results as this game took them in.</summary>
    static JSON OpponentSurrenders(IInjectionBinder table, Opponent opponent)
    {
        JSON results = null;
        table.GetInstance<ParseGameResultsSignal>().AddListener(r => results = r);
        opponent.Surrender();
        Harness.RunUntil(() => results != null, 300);
        return results;
    }

    [Fact]
    public void TheOpponentsStrikeIsReplayedOnThisTable()
    {
        var (table, opponent) = StartMultiplayer();
        var physics = table.GetInstance<PhysicsEngine>();
        var engine = OpponentsShot(table, opponent, new PoolEngine(ChooseLevelModel.GetDescriptionForLevel(LevelType.Level1)), 3.14159, 0.2);
        // Where the replay left the balls, before the server's ball positions come.
        for (int i = 0; i < engine.BallsCount; i++)
            Assert.Equal((engine.GetBall(i).X, engine.GetBall(i).Y), (physics.Balls[i].X, physics.Balls[i].Y));
    }

    [Fact]
    public void TheWhiteInHandGoesOnlyToThePlayerWhoseTurnItIs()
    {
        var (table, opponent) = StartMultiplayer();
        var drag = table.GetInstance<DragModel>();
        // The opponent breaks with the white in hand, which is not this player's to drag.
        Harness.RunUntil(() => table.GetInstance<TableModel>().GameId > 0, 300);
        Assert.False(drag.CanDrag.Value);
        // The server's status gives this player the turn with the white in hand: it is his to drag, its indicator shown.
        OpponentFouls(table, opponent);
        Harness.RunUntil(() => drag.CanDrag.Value, 300);
        Assert.True(drag.DisplayIndicator.Value);
    }

    [Fact]
    public void ALogicStatusWithoutThePlayersGroupsStillReachesTheTable()
    {
        var (table, _) = StartMultiplayer();
        LogicStatusSignalData status = null;
        table.GetInstance<LogicStatusSignal>().AddListener(s => status = s);
        // The message as the connection hands it to the table's service.
        var message = Activator.CreateInstance(typeof(Gamedesire.SGS.Events.LogicMsgArgs), BindingFlags.NonPublic | BindingFlags.Instance, null,
            new object[] { "logic_status", "{\"game_id\": 5, \"game_move_id\": 2, \"round_id\": 1}" }, null);
        typeof(TableService).GetMethod("HandleOnLogicMessageRecived", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(table.GetInstance<TableService>(), new[] { null, message });
        Assert.Equal((5, 2), (status?.GameId, status?.GameMoveId));
    }

    /// <summary>A player's avatar as the table spawns it from the pool, its selector handing that side's model to the avatar's level
    /// text and chat bubble; the bubble's view fades, scales and writes into its parts.</summary>
    GameObject Avatar(IInjectionBinder table, bool isPlayer)
    {
        var avatar = Resources.Load<GameObject>(ResourcePath.MULTIPLAYER + "PlayerAvatar");
        Set(Hold<LevelController>(avatar), "level", Hold<Text>(avatar));
        var chat = Child(avatar, "Chat");
        var bubble = Child(chat, "Bubble");
        var text = Child(bubble, "Text");
        var view = Harness.Supply<ChatBubbleView>(chat, ("canvasGroup", Hold<CanvasGroup>(chat)), ("toScale", bubble.transform),
            ("backgroundImage", Hold<Image>(bubble)), ("text", Hold<Text>(text)), ("textSetter", Hold<VocabularyTextSetter>(text)));
        Set(Hold<ChatBubbleController>(avatar), "ChatBubbleView", view);
        return Spawn(table, avatar, spawner => Set(Hold<PlayerInformationModelSelector>(spawner), "isPlayer", isPlayer));
    }

    [Fact]
    public void ChatMessagesGoThroughTheServerAndShowOnTheTable()
    {
        SupplyPool();
        var (table, opponent) = StartMultiplayer();
        (int sender, string text) shown = default;
        table.GetInstance<DisplayChatMessage>().AddListener((id, message) => shown = (id, message));
        // The player's avatar has just come, its bubble hiding, when his message comes back.
        var bubble = Avatar(table, isPlayer: true).GetComponentInChildren<ChatBubbleView>().transform.GetChild(0).gameObject;
        var me = Harness.Get<PlayerGamestateModel>().PlayerSocialModel.ID;
        table.GetInstance<TableService>().SendChatMessage(me, "nice_shot");
        Harness.RunUntil(() => shown.text != null, 300);
        Assert.Equal((me, "nice_shot"), shown);
        Assert.Equal("nice_shot", (string)opponent.Next("chat_message")["message_id"]);
        // The bubble shows it past the end of the hide it came into.
        EngineLoop.RunFrames(40);
        Assert.True(bubble.activeSelf);
    }

    [Fact]
    public void AnAvatarSpawnedDuringTheGameShowsItsPlayersLevelAtOnce()
    {
        SupplyPool();
        var (table, _) = StartMultiplayer();
        // The table's start has given the opponent's model his level, 1, before his avatar comes.
        Assert.Equal("1", Avatar(table, isPlayer: false).GetComponent<Text>().text);
    }

    /// <summary>The table's notifications as the table spawns them from the pool: the controller makes each one from its prefab and
    /// the view slides it in with its window area.</summary>
    OnTableNotificationsView Notifications(IInjectionBinder table)
    {
        var notification = Resources.Load<GameObject>(ResourcePath.MULTIPLAYER + "SimpleNotification");
        Hold<Text>(notification);
        Hold<VocabularyTextSetter>(notification);
        var panel = Resources.Load<GameObject>(ResourcePath.MULTIPLAYER + "OnTableNotifications");
        var view = Harness.Supply<OnTableNotificationsView>(panel, ("windowArea", Child(panel, "WindowArea").transform));
        Harness.Supply<OnTableNotificationsController>(panel, ("notificationView", view), ("simpleNotificationPrefab", notification));
        return Spawn(table, panel).GetComponent<OnTableNotificationsView>();
    }

    [Fact]
    public void ANotificationComingWhileTheShownOneHidesIsShownAfterIt()
    {
        SupplyPool();
        var (table, _) = StartMultiplayer();
        var view = Notifications(table);
        var area = view.transform.GetChild(0);
        // The controller shows the break message 1.5 s after it starts; two fouls are notified after it, the second while the first waits.
        Harness.RunUntil(() => view.IsVisible, 150);
        var first = area.GetChild(0).gameObject;
        EngineLoop.RunFrames(60);
        var notify = table.GetInstance<NotificationSignal>();
        notify.Dispatch(NotificationTypes.B8_FAULT_OPEN_WHITE_NO_HIT, 0, false);
        var second = area.GetChild(area.childCount - 1).gameObject;
        EngineLoop.RunFrames(12);
        notify.Dispatch(NotificationTypes.B8_FAULT_OPEN_WHITE_IN_HOLE, 0, false);
        Harness.RunUntil(() => second.activeSelf, 300);
        Assert.True(first == null);
    }

    [Fact]
    public void ConcedingSendsTheSurrenderAndLeavesTheTable()
    {
        var (table, opponent) = StartMultiplayer();
        var me = Harness.Get<PlayerGamestateModel>().PlayerSocialModel.ID;
        table.GetInstance<ConcedeConfirmedSignal>().Dispatch();
        Assert.Equal(1, (int)opponent.Next("results")["stats"][me.ToString()]["resigned"]);
        Assert.Equal("left", (string)opponent.Next("rematch")["status"]);
    }

    [Fact]
    public void ThePocketForTheBlackIsDeclaredBeforeTheShot()
    {
        var (table, opponent) = StartMultiplayer();
        var model = table.GetInstance<TableModel>();
        // The opponent's table: only the white and the black left; its shot touches nothing.
        var layout = new JSON(ChooseLevelModel.GetDescriptionForLevel(LevelType.Level1));
        for (int i = 2; i < layout["Balls"].list.Count; i++) layout["Balls"][i]["IsEliminated"] = new JSON(true);
        OpponentsShot(table, opponent, new PoolEngine(layout.Print()), 3.14159, 0.2);

        // The black is this player's last ball: a pocket is declared first, as a pocket's hit area sends it.
        var declaration = table.GetInstance<PocketDeclarationModel>();
        Harness.RunUntil(() => model.IsMyTurn() && declaration.SelectHole.Value, 300);
        table.GetInstance<TableService>().SendSelectHole(9);
        Harness.RunUntil(() => declaration.SelectedHoleID.Value == 9, 300);
        Assert.False(declaration.SelectHole.Value);
    }

    [Fact]
    public void ThePlayersStrikeReachesTheOpponentAsThisGameAppliedIt()
    {
        var (table, opponent) = StartMultiplayer();
        OpponentFouls(table, opponent);
        Strike(table, 0.5, 0, 0.3);
        var hit = opponent.Next("cue_position");
        Assert.Equal((1, Math.Round(-table.GetInstance<GameplayCueModel>().Alpha, 5), 0.3), ((int)hit["hit"], (double)hit["alpha"], (double)hit["force"]));
    }

    [Fact]
    public void TheGamesResultsAreTakenInAsTheServerSentThem()
    {
        var (table, opponent) = StartMultiplayer();
        var results = OpponentSurrenders(table, opponent);
        var model = table.GetInstance<GameResultsModel>();
        var me = Harness.Get<PlayerGamestateModel>().PlayerSocialModel.ID;
        Assert.Equal((int)results["winner_id"].n == me, model.PlayerResultsModel.IsWinner);
        Assert.Equal((int)results["stats"][opponent.Id.ToString()]["resigned"].n == 1, model.OpponentResultsModel.PlayerConceded);
    }

    [Fact]
    public void BothAskingForARematchStartsANewGameFromTheLevelsRack()
    {
        var (table, opponent) = StartMultiplayer();
        OpponentFouls(table, opponent);
        OpponentSurrenders(table, opponent);
        bool requested = false, rematch = false;
        table.GetInstance<OpponentRequestedRematchSignal>().AddListener(() => requested = true);
        table.GetInstance<RematchSuccededSignal>().AddListener(() => rematch = true);
        opponent.Rematch();
        Harness.RunUntil(() => requested, 300);
        table.GetInstance<RematchRequestedSignal>().Dispatch();
        Harness.RunUntil(() => rematch, 300);
        // The game's ball positions handler places the server's rack.
        var rack = new PoolEngine(ChooseLevelModel.GetDescriptionForLevel(LevelType.Level1));
        var balls = table.GetInstance<PhysicsEngine>().Balls;
        Harness.RunUntil(() => (balls[0].X, balls[0].Y) == (rack.GetBall(0).X, rack.GetBall(0).Y), 300);
        for (int i = 0; i < rack.BallsCount; i++)
            Assert.Equal((rack.GetBall(i).X, rack.GetBall(i).Y, false), (balls[i].X, balls[i].Y, balls[i].IsEliminated));
    }

    [Fact]
    public void TheOpponentLeavingTheTableIsReported()
    {
        var (table, opponent) = StartMultiplayer();
        var left = false;
        table.GetInstance<OpponentLeftTableSignal>().AddListener(() => left = true);
        opponent.LeaveTable();
        Harness.RunUntil(() => left, 300);
    }

    [Fact]
    public void CupMatchReportsItsTurnsToTheCup()
    {
        var (table, opponent) = StartMultiplayer(cup: true);
        var me = Harness.Get<PlayerGamestateModel>().PlayerSocialModel.ID;
        OpponentFouls(table, opponent);
        // On this player's turn the cup configurator's command reports the game: whose turn, the round, the balls on the table.
        var report = opponent.NextInCup("gameplay_status_update");
        Assert.Equal((me, 0, 15), ((int)report["current_id"], (int)report["round"], report["balls"].AsArray().Count));
    }
}
