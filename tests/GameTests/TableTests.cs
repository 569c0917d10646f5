using System;
using System.Linq;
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

public class TableTests
{
    /// <summary>The table prefab's root as the engine would load it: its TableContextView and what the scripts find by name.</summary>
    static GameObject TablePrefab(string path, TypeOfGame type, params Type[] components)
    {
        var prefab = Resources.Load<GameObject>(path);
        if (prefab.GetComponent<TableContextView>() == null)
        {
            prefab.AddComponent<TableContextView>().TypeOfGame = type;
            foreach (var c in components) prefab.AddComponent(c);
            foreach (var name in new[] { "Cue", "DragArea" }) new GameObject(name).transform.SetParent(prefab.transform);
            // The top-left pocket's view: its id, a collision facade and an action hiding its glow.
            var pocket = new GameObject("Pocket7");
            pocket.transform.SetParent(prefab.transform);
            pocket.AddComponent<ActionPool.Editor.EditorHole>().ID = 7;
            Set(pocket.AddComponent<OnCollisionFacade>(), "setIdObject", pocket);
            var glow = new GameObject("Glow");
            glow.transform.SetParent(pocket.transform);
            Set(pocket.AddComponent<DeactiveObjectActionPhysics>(), "ToDelete", glow);
        }
        return prefab;
    }

    static MVCSContext TableContext() => (MVCSContext)UnityEngine.Object.FindObjectOfType<TableContextView>().context;

    // TEMP until the app/lobby sections bind them.
    static void TempAll()
    {
        var asm = typeof(TableModel).Assembly;
        foreach (var t in "Assets.Scripts.Billiards.App.Models.TableConnectionModel,Assets.Scripts.Billiards.Modules.Lobby.Models.ChooseLevelModel,Assets.Scripts.Billiards.App.Models.PlayerModels.PlayerGamestateModel,Assets.Scripts.Billiards.App.Signals.GamechipsCountChangedSignal,Assets.Scripts.Billiards.App.Signals.GoldCountChangedSignal,Assets.Scripts.Billiards.App.Signals.ScratchCardsCountChangedSignal,Assets.Scripts.Billiards.App.Models.ServerTimeModel,Assets.Scripts.Billiards.App.Models.AppStateModel,Assets.Scripts.Billiards.App.Signals.ChangeStateSignal,Assets.Scripts.Billiards.App.Models.BonusConfigModel,Assets.Scripts.Billiards.Modules.Table.PowerUp.PowerUpsConfigModel,Assets.Scripts.ActionPool.PowerUp.Model.ActivePowerupsModel,Assets.Scripts.Billiards.App.SoundSystem,Assets.Scripts.Billiards.Modules.Settings.SettingsModel,Assets.Scripts.Billiards.Modules.Preloader.BilliardsAssetManager,Assets.Scripts.Billiards.App.Models.AvatarCacheModel,Assets.Scripts.Billiards.App.Services.Assets.IAssetsRepository=Assets.Scripts.Billiards.App.Services.Assets.ResourcesRepository,Assets.Scripts.Billiards.App.WindowManager.WindowManagerModel,Assets.Scripts.Billiards.App.WindowManager.WindowAnimationModel,Assets.Scripts.Billiards.App.Models.ConfigModel,Assets.Scripts.Billiards.App.Signals.CloseAllWindowsSignal,Assets.Scripts.Billiards.Modules.Lobby.OpenPracticeSignal".Split(','))
        {
            var kv = t.Split('=');
            var k = asm.GetType(kv[0], true);
            if (Harness.Context.injectionBinder.GetBinding(k) != null) continue;
            var b = Harness.Context.injectionBinder.Bind(k);
            if (kv.Length > 1) b.GetType().GetMethod("To", Type.EmptyTypes).MakeGenericMethod(asm.GetType(kv[1], true)).Invoke(b, null);
            b.ToSingleton().CrossContext();
        }
    }

    static void TempCmd() { if (Harness.Context.commandBinder.GetBinding<OpenPracticeSignal>() == null) Harness.Context.commandBinder.Bind<OpenPracticeSignal>().To<Assets.Scripts.Billiards.Modules.Lobby.Commands.OpenPracticeCommand>(); }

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

    static MVCSContext OpenPractice()
    {
        Harness.StartGame();
        TempAll(); TempCmd();
        if (UnityEngine.Object.FindObjectOfType<Assets.Scripts.Common.Helpers.CoroutineRunnerBehaviour>() == null) Harness.Get<Assets.Scripts.Common.Helpers.ICoroutineRunner>().Init();
        Harness.Get<ChooseLevelModel>().ActualLevel = LevelType.Level1;
        Harness.Get<Assets.Scripts.Billiards.Modules.Settings.SettingsModel>().SoundEnabled.Value = false;
        TablePrefab("Prefabs/Table/Singleplayer/SingleplayerTableScene", TypeOfGame.SINGLEPLAYER, typeof(InitializerSingelPlayer), typeof(SimulationUpdater));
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
        var table = OpenPractice();
        var binder = table.injectionBinder;
        // TEMP: the game config the lobby parses from the server.
        Harness.Get<PowerUpsConfigModel>().PowerUpsConfig[PowerUpType.POWER_SHOOT] = new PowerUpModel { Id = PowerUpType.POWER_SHOOT, ActiveRounds = 1, TimeCooldown = 30, Parameters = new JSON("{\"power\":3}") };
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
}
