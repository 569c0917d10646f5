using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Scripts.Billiards.App;
using Assets.Scripts.Common.Helpers;
using strange.extensions.injector.api;
using Assets.Scripts.Billiards.Modules.Lobby;
using Assets.Scripts.Billiards.Modules.Lobby.GameConfig;
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using Assets.Scripts.Billiards.Modules.Table;
using Assets.Scripts.Billiards.Modules.Table.Balls;
using Assets.Scripts.Billiards.Modules.Table.Context;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.PowerUp;
using Assets.Scripts.ActionPool.PowerUp;
using Assets.Scripts.ActionPool.PhysicsEvents.Actions;
using Assets.Scripts.ActionPool.PhysicsEvents.Facades;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using strange.extensions.context.impl;
using UnityEngine;
using Xunit;

namespace GameTests;

public class TableTests : IDisposable
{
    readonly List<UnityEngine.Object> supplied = new List<UnityEngine.Object>();

    public void Dispose()
    {
        foreach (var o in supplied) UnityEngine.Object.DestroyImmediate(o);
    }

    T Hold<T>(GameObject holder) where T : Component
    {
        var c = holder.AddComponent<T>();
        supplied.Add(c);
        return c;
    }

    GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        supplied.Add(go);
        return go;
    }

    /// <summary>The practice table prefab as the engine would load it: its context view, physics initializer and updater,
    /// the objects the scripts find by name, and the top-left pocket's view (its id, a collision facade, an action hiding its glow).</summary>
    void SupplyPracticeTable()
    {
        var prefab = Resources.Load<GameObject>("Prefabs/Table/Singleplayer/SingleplayerTableScene");
        Hold<TableContextView>(prefab).TypeOfGame = TypeOfGame.SINGLEPLAYER;
        Hold<InitializerSingelPlayer>(prefab);
        Hold<SimulationUpdater>(prefab);
        Child(prefab, "Cue");
        Child(prefab, "DragArea");
        var pocket = Child(prefab, "Pocket7");
        Hold<ActionPool.Editor.EditorHole>(pocket).ID = 7;
        Set(Hold<OnCollisionFacade>(pocket), "setIdObject", pocket);
        Set(Hold<DeactiveObjectActionPhysics>(pocket), "ToDelete", Child(pocket, "Glow"));
        // The app's global services, as the preloader instantiates and binds them from their prefab.
        var services = Resources.Load<GameObject>(ResourcePath.APPLICATION + "GlobalServices");
        Hold<SoundSystem>(services);
        GameObjectHelper.BindInstances(GameObjectHelper.InstantiateWithSubPrefabs(services, Harness.Get<IInjector>()));
    }

    static MVCSContext TableContext() => (MVCSContext)UnityEngine.Object.FindObjectOfType<TableContextView>().context;

    /// <summary>Plays the ball spawner's part: a view per physics ball in the table's "AllBalls" collection.</summary>
    static void SpawnBalls(MVCSContext table)
    {
        var balls = table.injectionBinder.GetInstance<BallsCollection>("AllBalls");
        foreach (var model in table.injectionBinder.GetInstance<PhysicsEngine>().Balls)
        {
            var ball = new GameObject(model.BallType == PoolPhysics.Balls.BallType.CueBall ? "White" : "Ball").AddComponent<BallController>();
            ball.transform.SetParent(((ContextView)table.contextView.GetComponent<TableContextView>()).transform);
            var mesh = new GameObject("Mesh");
            mesh.transform.SetParent(ball.transform);
            typeof(BallController).GetField("toRotate", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(ball, mesh);
            table.injectionBinder.injector.Inject(ball);
            ball.Model = model;
            balls.AddBall(ball);
        }
    }

    MVCSContext OpenPractice(bool login = false)
    {
        for (TableContextView old; (old = UnityEngine.Object.FindObjectOfType<TableContextView>()) != null;) UnityEngine.Object.DestroyImmediate(old.gameObject);
        Harness.StartGame();
        if (login) Harness.LoginAsGuest();
        SupplyPracticeTable();
        Harness.Get<ChooseLevelModel>().ActualLevel = LevelType.Level1;
        Harness.Get<Assets.Scripts.Billiards.Modules.Settings.SettingsModel>().SoundEnabled.Value = false;
        Harness.Get<OpenPracticeSignal>().Dispatch();
        var table = TableContext();
        SpawnBalls(table);
        var input = table.injectionBinder.GetInstance<InputEnabledModel>();
        Harness.RunUntil(() => input.IsEnabled, 120);
        return table;
    }

    [Fact]
    public void PocketCollisionReachesTheFacadeAndItsAction()
    {
        var table = OpenPractice();
        var glow = GameObject.Find("Glow");
        Assert.NotNull(glow);
        Strike(table, new Vector2(-1.03f, 0.53f), 0.5);
        var model = table.injectionBinder.GetInstance<TableModel>();
        Harness.RunUntil(() => model.TableState == TableStates.Move, 2000);
        Assert.False(glow.activeSelf);
        // The pocketed cue ball is back on the table for the next shot.
        Assert.False(table.injectionBinder.GetInstance<PhysicsEngine>().Balls[0].IsEliminated);
    }

    /// <summary>Aims at the given ball and strikes as the cue does (MakeShoot, then AfterShoot once the cue's animation ends).</summary>
    static void Strike(MVCSContext table, int target, double force)
    {
        var aim = table.injectionBinder.GetInstance<PhysicsEngine>().Balls[target];
        Strike(table, new Vector2((float)aim.X, (float)aim.Y), force);
    }

    static void Strike(MVCSContext table, Vector2 aim, double force)
    {
        var physics = table.injectionBinder.GetInstance<PhysicsEngine>();
        var cue = table.injectionBinder.GetInstance<GameplayCueModel>();
        var white = physics.Balls[0];
        cue.Alpha = -Math.Atan2(aim.y - white.Y, aim.x - white.X);
        cue.Force.Value = force;
        table.injectionBinder.GetInstance<MakeShootSignal>().Dispatch();
        table.injectionBinder.GetInstance<AfterShootSignal>().Dispatch();
        physics.SimRate = 20000;
    }

    [Fact]
    public void PracticeGame()
    {
        var table = OpenPractice();
        var physics = table.injectionBinder.GetInstance<PhysicsEngine>();
        var model = table.injectionBinder.GetInstance<TableModel>();
        var collided = 0;
        table.injectionBinder.GetInstance<BallColidedSignal>().AddListener(_ => collided++);
        var apex = physics.Balls[2];
        var (x, y) = (apex.X, apex.Y);
        Strike(table, 2, 0.8);
        Assert.Equal(TableStates.Simulation, model.TableState);
        Harness.RunUntil(() => model.TableState == TableStates.Move, 2000);
        Assert.True(collided > 0);
        Assert.NotEqual((x, y), (apex.X, apex.Y));
        Assert.Equal(1, model.RoundId);
    }

    [Fact]
    public void PowerShotRaisesTheCueBallsPowerForOneShot()
    {
        // Logged in, the player has the power-ups of the game config from the server.
        var table = OpenPractice(login: true);
        var binder = table.injectionBinder;
        // The cue's power-shot comet, started as the cue's pool starts it.
        var comet = GameObject.Find("Cue").AddComponent<PowerShotController>();
        binder.injector.Inject(comet);
        comet.StartAfterPool();
        PowerUpUsedVO used = null;
        binder.GetInstance<PowerUpUsedSignal>().AddListener(vo => used = vo);
        var powerUps = binder.GetInstance<TablePowerUpsModel>();
        var white = binder.GetInstance<PhysicsEngine>().Balls[0];

        var vo = new PowerUpUsedVO { PlayerId = Harness.Get<Assets.Scripts.Billiards.App.Models.PlayerModels.PlayerGamestateModel>().PlayerSocialModel.ID, PowerUpId = PowerUpType.POWER_SHOOT };
        binder.GetInstance<TryToUsePowerUpSignal>().Dispatch(vo);

        Assert.Same(vo, used);
        Assert.True(powerUps.PowerShotActive.Value);
        Assert.Equal(3u, white.Power);
        var slot = powerUps.GetPowerUpSlot(0);
        Assert.Equal(1, slot.GetRemainingRounds());
        Strike(table, 2, 0.5);
        Assert.False(powerUps.PowerShotActive.Value);
        var model = binder.GetInstance<TableModel>();
        Harness.RunUntil(() => model.TableState == TableStates.Move, 2000);
        Assert.Equal(1u, white.Power);
        Assert.Equal(0, slot.GetRemainingRounds());
    }

    static void Set(object o, string field, object value)
    {
        for (var t = o.GetType(); t != null; t = t.BaseType)
            if (t.GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly) is { } f) { f.SetValue(o, value); return; }
    }

    static T Piece<T>(GameObject group, float x, float y) where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        go.transform.SetParent(group.transform);
        go.transform.position = new Vector3(x, y, 0);
        return go.AddComponent<T>();
    }

    [Fact]
    public void TableEditorSerializesToTheDescriptionPoolEngineLoads()
    {
        var root = new GameObject("EditorTable");
        var table = root.AddComponent<ActionPool.Editor.EditorTableDescription>();
        foreach (var group in new[] { "Bands", "Surface", "Holes", "ForceFields", "VectorConstForceFields", "Teleports", "Exploders" })
        {
            var go = new GameObject(group);
            go.transform.SetParent(root.transform);
            Set(table, group, go);
        }
        Set(table, "GenerationID", root.AddComponent<Assets.Scripts.ActionPool.Helpers.EditorGenerationID>());
        var balls = root.AddComponent<Assets.Scripts.ActionPool.Helpers.EditorBallsManager>();
        Set(table, "Balls", balls);
        var ballGroup = new GameObject("Balls");
        ActionPool.Editor.EditorBall white = Piece<ActionPool.Editor.EditorBall>(ballGroup, -0.5f, 0), solid = Piece<ActionPool.Editor.EditorBall>(ballGroup, 0.2f, 0.1f);
        foreach (var b in new[] { white, solid }) b.gameObject.AddComponent<CircleCollider2D>().radius = 0.028f;
        Set(balls, "White", white);
        Set(balls, "ListA", new System.Collections.Generic.List<ActionPool.Editor.EditorBall> { solid });
        Set(balls, "ListB", new System.Collections.Generic.List<ActionPool.Editor.EditorBall>());
        var band = Piece<ActionPool.Editor.EditorBand>(root.transform.FindChild("Bands").gameObject, 1f, 0);
        band.gameObject.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(-0.03f, -1), new Vector2(0.03f, -1), new Vector2(0.03f, 1), new Vector2(-0.03f, 1) };
        Set(band, "RestitutionCoeficient", 0.75f);
        var hole = Piece<ActionPool.Editor.EditorHole>(root.transform.FindChild("Holes").gameObject, 0, 0.6f);
        hole.gameObject.AddComponent<CircleCollider2D>().radius = 0.08f;
        var teleport = Piece<ActionPool.Editor.EditorTeleport>(root.transform.FindChild("Teleports").gameObject, 0, -0.6f);
        teleport.gameObject.AddComponent<CircleCollider2D>().radius = 0.05f;
        teleport.gameObject.AddComponent<ActionPool.Editor.EditorCooldown>();
        Set(teleport, "TeleportExit", hole.transform);

        var engine = new ActionPoolPhysics.PoolEngine(ActionPool.Editor.EditorTableSerializer.Serialize(table));

        Assert.Equal((1u, 2u, 3u), (band.ID, hole.ID, teleport.ID));
        Assert.Equal(new PoolPhysics.Math.Vector2d(0, 0.6), engine.Board.GetItems<ActionPoolPhysics.Components.OneWayTeleporter>().Single().TeleportExit);
        Assert.Equal(2, engine.BallsCount);
        Assert.Equal((PoolPhysics.Balls.BallType.CueBall, PoolPhysics.Balls.BallType.SOLID, 0.2, 0.1), (engine.GetBall(0).BallType, engine.GetBall(1).BallType, Math.Round(engine.GetBall(1).X, 5), Math.Round(engine.GetBall(1).Y, 5)));
        // Struck along +x, the white ball meets the band the editor placed at x = 1.
        engine.Strike(0, 0, 0, 0, 0.3, 0.3, 1);
        for (int i = 0; i < 20000 && !engine.SimulateStep(); i++) { }
        Assert.Equal(1, engine.GetBall(0).HitBandCount);
    }

    /// <summary>The opponent: another guest of the game server stand-in, on its own lobby and table connections, striking with
    /// its own physics as another game would.</summary>
    sealed class Opponent
    {
        public readonly int Id;
        readonly string sid;
        readonly StreamWriter lobby;
        StreamWriter table;
        public readonly System.Collections.Concurrent.ConcurrentQueue<(string name, JSON data)> Lobby = new(), Table = new();

        public Opponent()
        {
            using var http = new System.Net.Http.HttpClient();
            var form = new System.Net.Http.FormUrlEncodedContent(new Dictionary<string, string> { ["guest_id"] = "opponent-" + Guid.NewGuid() });
            var login = new JSON(http.PostAsync("http://127.0.0.1:18085/mobile/android-guest/", form).Result.Content.ReadAsStringAsync().Result);
            (Id, sid) = ((int)login["user_id"].n, login["sid"].str);
            lobby = Connect("gs", "1", Lobby);
            Send(lobby, "find_game", "{\"game_id\":\"pool8\",\"table_id\":1}");
        }

        StreamWriter Connect(string key, string target, System.Collections.Concurrent.ConcurrentQueue<(string, JSON)> inbox)
        {
            var client = new System.Net.Sockets.TcpClient("127.0.0.1", 18086);
            var reader = new StreamReader(client.GetStream());
            var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\n" };
            writer.WriteLine(new JSON { ["t"] = new JSON("\"login\""), ["uid"] = new JSON(Id), ["sid"] = new JSON("\"" + sid + "\""), ["gid"] = new JSON(1), [key] = new JSON("\"" + target + "\"") }.Print(false));
            new System.Threading.Thread(() =>
            {
                for (string line; (line = reader.ReadLine()) != null;)
                    if (new JSON(line) is var m && m["t"].str == "logic") inbox.Enqueue((m["name"].str, new JSON(m["params"].str)));
            }) { IsBackground = true }.Start();
            return writer;
        }

        static void Send(StreamWriter w, string name, string json) => w.WriteLine(new JSON { ["t"] = new JSON("\"logic\""), ["name"] = new JSON("\"" + name + "\""), ["params"] = new JSON("\"" + json.Replace("\"", "\\\"") + "\"") }.Print(false));

        public void JoinTable(string location) => table = Connect("loc", location, Table);

        public void Rematch() => Send(lobby, "rematch", "");

        public JSON Next(string name) => Next(Table, name);
        public JSON NextLobby() => Next(Lobby, "find_game");

        static JSON Next(System.Collections.Concurrent.ConcurrentQueue<(string name, JSON data)> inbox, string name)
        {
            JSON found = null;
            Harness.RunUntil(() => { while (found == null && inbox.TryDequeue(out var m)) if (m.name == name) found = m.data; return found != null; }, 1000);
            return found;
        }

        /// <summary>Strikes the white ball of its own engine as the game does and sends the strike; the ball logic follows once the balls rest.</summary>
        public void Strike(ActionPoolPhysics.PoolEngine engine, double alpha, double force, int moveId)
        {
            var strike = new JSON { ["alpha"] = new JSON(alpha), ["ang"] = new JSON(0), ["ball_hit_x"] = new JSON(0), ["ball_hit_y"] = new JSON(0), ["force"] = new JSON(force), ["spin_force"] = new JSON(force), ["game_move_id"] = new JSON(moveId), ["hit"] = new JSON(1) };
            Send(table, "table_cue_hit", strike.Print(false));
            engine.Strike(alpha, 0, 0, 0, force, force, 1);
            while (!engine.SimulateStep()) { }
        }

        public void SendBallLogic(ActionPoolPhysics.PoolEngine engine, int moveId) =>
            Send(table, "ball_logic", new JSON { ["Logic"] = engine.Board.SerializeLogic(), ["Board"] = engine.Board.Serialize(), ["game_move_id"] = new JSON(moveId) }.Print(false));
    }

    /// <summary>The multiplayer table prefabs: the connection's context view and controller, the table scene's updater and named objects.</summary>
    void SupplyMultiplayerTable()
    {
        var connection = Resources.Load<GameObject>(ResourcePath.MULTIPLAYER_TABLE_CONNECTION);
        Hold<TableContextView>(connection).TypeOfGame = TypeOfGame.MULTIPLAYER;
        Hold<MultiplayerTableController>(connection);
        var scene = Resources.Load<GameObject>(ResourcePath.MULTIPLAYER_TABLE);
        Hold<SimulationUpdater>(scene);
        foreach (var name in new[] { "Cue", "DragArea", "DragBaseArea" }) Child(scene, name);
        var services = Resources.Load<GameObject>(ResourcePath.APPLICATION + "GlobalServices");
        Hold<SoundSystem>(services);
        GameObjectHelper.BindInstances(GameObjectHelper.InstantiateWithSubPrefabs(services, Harness.Get<IInjector>()));
    }

    /// <summary>Matches this player with the opponent through the server, as the lobby does, and opens the table at their location;
    /// the opponent searched first, so it sits at side 0 and has the first turn.</summary>
    (MVCSContext table, Opponent opponent) StartMultiplayer()
    {
        for (TableContextView old; (old = UnityEngine.Object.FindObjectOfType<TableContextView>()) != null;) UnityEngine.Object.DestroyImmediate(old.gameObject);
        Harness.StartGame();
        Harness.LoginAsGuest();
        // Sounds off in the player's settings: the preloader's sound clips are not supplied.
        Harness.Get<Assets.Scripts.Billiards.App.Services.Player.IPlayerService>().SetSettings(false, false, true, true);
        Harness.Get<Assets.Scripts.Billiards.Modules.Settings.SettingsModel>().SoundEnabled.Value = false;
        SupplyMultiplayerTable();
        var opponent = new Opponent();
        Harness.Get<ChooseLevelModel>().ActualLevel = LevelType.Level1;
        Assert.Equal("searching", opponent.NextLobby()["status"].str);
        Harness.Get<Assets.Scripts.Billiards.App.Services.FindGame.IFindGameService>().FindGame();
        var found = opponent.NextLobby();
        // What the matching screen keeps of the match for the table.
        var connection = Harness.Get<Assets.Scripts.Billiards.App.Models.TableConnectionModel>();
        connection.Location = found["location_id"].str;
        connection.OpponentUserID = opponent.Id;
        connection.TableConfig = Harness.Get<Assets.Scripts.Billiards.App.Models.ConfigModel>().TableConfigs.TableConfigs[1];
        Harness.Get<CreateTableSignal>().Dispatch();
        opponent.JoinTable(connection.Location);
        var table = TableContext();
        var model = table.injectionBinder.GetInstance<TableModel>();
        Harness.RunUntil(() => model.PlayerTurnID.Value == opponent.Id && table.injectionBinder.GetInstance<PhysicsEngine>().Balls.Count > 0, 600);
        table.injectionBinder.GetInstance<PhysicsEngine>().SimRate = 20000;
        return (table, opponent);
    }

    [Fact]
    public void MultiplayerGameThroughTheServer()
    {
        var (context, opponent) = StartMultiplayer();
        var table = context.injectionBinder;
        var model = table.GetInstance<TableModel>();
        var physics = table.GetInstance<PhysicsEngine>();
        Assert.Equal(1, model.PlayerSide);
        Assert.False(model.IsMyTurn());

        // The opponent's strike, a foul that touches no ball, replayed here from the server's message.
        var engine = new ActionPoolPhysics.PoolEngine(ChooseLevelModel.GetDescriptionForLevel(LevelType.Level1));
        var stopped = false;
        table.GetInstance<SimulationStopSignal>().AddListener(() => stopped = true);
        opponent.Strike(engine, 3.14159, 0.2, model.GameMoveId);
        Harness.RunUntil(() => stopped, 2000);
        for (int i = 0; i < engine.BallsCount; i++)
            Assert.Equal((engine.GetBall(i).X, engine.GetBall(i).Y), (physics.Balls[i].X, physics.Balls[i].Y));
        // Its ball logic passes the turn, with the white ball in hand, and the positions come with it.
        opponent.SendBallLogic(engine, model.GameMoveId);
        var drag = table.GetInstance<DragModel>();
        Harness.RunUntil(() => model.IsMyTurn() && drag.CanDrag.Value, 300);
        Assert.Equal(2, model.GameMoveId);

        // Chat: the message goes through the server to both players, and this table displays it.
        (int sender, string text) shown = default;
        table.GetInstance<Assets.Scripts.Billiards.App.Signals.DisplayChatMessage>().AddListener((id, message) => shown = (id, message));
        var me = Harness.Get<Assets.Scripts.Billiards.App.Models.PlayerModels.PlayerGamestateModel>().PlayerSocialModel.ID;
        table.GetInstance<Assets.Scripts.Billiards.Modules.Table.Services.TableService>().SendChatMessage(me, "nice_shot");
        Harness.RunUntil(() => shown.text != null, 300);
        Assert.Equal((me, "nice_shot"), shown);
        Assert.Equal("nice_shot", opponent.Next("chat_message")["message_id"].str);

        // Conceding ends the game: the opponent wins, this player's stats say resigned.
        table.GetInstance<Assets.Scripts.Billiards.App.Signals.ConcedeConfirmedSignal>().Dispatch();
        var results = opponent.Next("results");
        Assert.Equal(opponent.Id, (int)results["winner_id"].n);
        Assert.Equal(1, (int)results["stats"][me.ToString()]["resigned"].n);
        // Conceded at once, this player has left the table.
        Assert.Equal("left", opponent.Next("rematch")["status"].str);
    }

    [Theory]
    [InlineData(9, true)]
    [InlineData(12, false)]
    public void TheBlackWinsOnlyInTheDeclaredPocket(int declared, bool won)
    {
        var (context, opponent) = StartMultiplayer();
        var table = context.injectionBinder;
        var model = table.GetInstance<TableModel>();
        // The opponent's table: only the white and the black left, on the line to the top-right pocket (9).
        var layout = new JSON(ChooseLevelModel.GetDescriptionForLevel(LevelType.Level1));
        for (int i = 2; i < layout["Balls"].list.Count; i++) layout["Balls"][i]["IsEliminated"] = new JSON(true);
        layout["Balls"][0]["Circle"]["Center"] = new JSON { ["X"] = new JSON(0.6), ["Y"] = new JSON(0.1) };
        layout["Balls"][1]["Circle"]["Center"] = new JSON { ["X"] = new JSON(0.8), ["Y"] = new JSON(0.3) };
        var engine = new ActionPoolPhysics.PoolEngine(layout.Print());
        var stopped = false;
        table.GetInstance<SimulationStopSignal>().AddListener(() => stopped = true);
        opponent.Strike(engine, -2.35619, 0.05, model.GameMoveId);
        Harness.RunUntil(() => stopped, 2000);
        opponent.SendBallLogic(engine, model.GameMoveId);

        // After the opponent's foul the black is this player's last ball: a pocket is declared first, as a pocket's hit area sends it.
        var declaration = table.GetInstance<PocketDeclarationModel>();
        Harness.RunUntil(() => model.IsMyTurn() && declaration.SelectHole.Value, 300);
        table.GetInstance<Assets.Scripts.Billiards.Modules.Table.Services.TableService>().SendSelectHole(declared);
        Harness.RunUntil(() => declaration.SelectedHoleID.Value == declared, 300);
        Assert.False(declaration.SelectHole.Value);

        var results = table.GetInstance<Assets.Scripts.Billiards.Modules.Table.Model.GameResultsModel>();
        var parsed = false;
        table.GetInstance<ParseGameResultsSignal>().AddListener(_ => parsed = true);
        var physics = table.GetInstance<PhysicsEngine>();
        Strike(context, new Vector2((float)physics.Balls[1].X, (float)physics.Balls[1].Y), 0.3);
        // The strike reaches the opponent as the game applied it.
        var hit = opponent.Next("cue_position");
        Assert.Equal((1, Math.Round(table.GetInstance<GameplayCueModel>().Alpha, 5)), ((int)hit["hit"].n, -hit["alpha"].n));
        Harness.RunUntil(() => parsed, 2000);
        Assert.True(physics.Balls[1].IsEliminated);
        Assert.Equal(won, results.PlayerResultsModel.IsWinner);

        // Both ask for a rematch: a new game starts at the table, the loser breaking.
        bool requested = false, rematch = false;
        table.GetInstance<OpponentRequestedRematchSignal>().AddListener(() => requested = true);
        table.GetInstance<RematchSuccededSignal>().AddListener(() => rematch = true);
        opponent.Rematch();
        Harness.RunUntil(() => requested, 300);
        table.GetInstance<RematchRequestedSignal>().Dispatch();
        Harness.RunUntil(() => rematch && model.IsMyTurn() != won, 300);
    }
}
