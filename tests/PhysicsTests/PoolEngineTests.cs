/*
 * Exercises PoolEngine end to end with xunit facts. Each test builds an engine from the table JSON
 * found by walking up from the test binary's folder, sometimes rewritten to hold only chosen balls
 * or extra table objects. It then strikes ball Id 1, steps the simulation until it reports rest,
 * and checks positions, velocities and hit histories. StrikeAndRun is the shared driver, and its
 * step cap turns a simulation that never settles into a failure. Tests that loop SimulateStep
 * themselves have no such cap.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ActionPoolPhysics;
using PoolPhysics.Components.Balls;
using Xunit;
using Xunit.Abstractions;

namespace PhysicsTests;

public class PoolEngineTests(ITestOutputHelper output)
{
    /// <summary>
    /// Upper bound on SimulateStep calls in StrikeAndRun; reaching it throws rather than letting a
    /// test spin forever.
    /// </summary>
    const int MaxSteps = 20000;

    static string ShippedTable()
    {
        // Climbs parent folders until one holds Pool.slnx, so the table path resolves from the
        // repository root whatever the build output folder; with no such folder dir becomes null
        // and dir.FullName throws.
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, "Pool.slnx"))) dir = dir.Parent;
        return File.ReadAllText(Path.Combine(dir.FullName, "Assets/Resources/TableDescription/table_1.json"));
    }

    /// <summary>The shipped table's cushions and pockets with only the given balls (Ids 1, 2, …).</summary>
    static PoolEngine Table(params (double x, double y)[] balls)
    {
        var table = new JSON(ShippedTable());
        var list = new JSON(JSON.Type.ARRAY);
        for (int i = 0; i < balls.Length; i++)
        {
            // Each ball is a copy of the table's first ball, reparsed from its printed text so the
            // edits below leave the source untouched. Ids start at 1, so index 0 is Id 1, the ball
            // StrikeAndRun hits.
            var ball = new JSON(table["Balls"][0].Print());
            ball["Id"] = new JSON(i + 1);
            ball["Circle"]["Center"] = new JSON { ["X"] = new JSON(balls[i].x), ["Y"] = new JSON(balls[i].y) };
            list.Add(ball);
        }
        // Replaces the whole Balls array, so none of the shipped balls remain.
        table["Balls"] = list;
        return new PoolEngine(table.Print());
    }

    /// <summary>Strikes ball Id 1 as PhysicsEngine does and steps until rest; returns the step count.</summary>
    static int StrikeAndRun(PoolEngine engine, double alpha, double force, Func<bool> stopEarly = null)
    {
        engine.Strike(alpha, 0, 0, 0, force, force, 1);
        for (int step = 1; step <= MaxSteps; step++)
            if (engine.SimulateStep() || (stopEarly != null && stopEarly())) return step;
        throw new Exception("no rest after " + MaxSteps + " steps");
    }

    [Fact]
    public void StrikeOnShippedTableHitsAimedBallAndPrintedBoardLoadsAgain()
    {
        var engine = new PoolEngine(ShippedTable());
        Ball cue = engine.GetBall(0), apex = engine.GetBall(2);
        // Pins the shipped layout the aim below relies on: 16 balls, cue Id 1 at index 0 and Id 3
        // at index 2.
        Assert.Equal((1u, 3u, 16), (cue.Id, apex.Id, engine.BallsCount));
        var apexStart = apex.Position;

        int steps = StrikeAndRun(engine, Math.Atan2(apex.Y - cue.Y, apex.X - cue.X), 0.6);
        output.WriteLine("strike came to rest after " + steps + " steps");
        engine.StopSimulation();
        var band = engine.Board.GetItems<ActionPoolPhysics.Components.Band>().First();
        // Changed after the run so the reload below can check that BallPositions carries band
        // state as well as ball positions.
        band.IsCollidable = false;

        Assert.True((apex.Position - apexStart).magnitude > 0.05);
        Assert.Equal((HitTargetTypes.BALL, 3u), (cue.ballLogic.hitHistory[0].HitType, cue.ballLogic.hitHistory[0].TargetId));
        Assert.Contains(apex.ballLogic.hitHistory, h => h.HitType == HitTargetTypes.BALL && h.TargetId == 1);

        var reloaded = new PoolEngine(ShippedTable()) { BallPositions = engine.BallPositions };
        Assert.Equal(engine.BallsCount, reloaded.BallsCount);
        for (int i = 0; i < engine.BallsCount; i++)
        {
            Assert.Equal(engine.GetBall(i).Id, reloaded.GetBall(i).Id);
            Assert.True((engine.GetBall(i).Position - reloaded.GetBall(i).Position).magnitude < 1e-4);
        }
        Assert.False(reloaded.Board.GetItems<ActionPoolPhysics.Components.Band>().First(b => b.Id == band.Id).IsCollidable);
    }

    [Fact]
    public void BallStruckIntoCornerPocketIsEliminated()
    {
        var engine = Table((0.8, 0.3), (-0.5, 0));
        // Aims from (0.8, 0.3) toward (1.03, 0.53): Atan2(0.23, 0.23) gives π/4, a 45 degree shot
        // that keeps clear of the second ball at (-0.5, 0).
        StrikeAndRun(engine, Math.Atan2(0.53 - 0.3, 1.03 - 0.8), 0.3);

        Ball ball = engine.GetBall(0);
        Assert.True(ball.IsEliminated);
        Assert.Equal(HitTargetTypes.HOLE, ball.ballLogic.hitHistory.Last().HitType);
        Assert.Equal(0, ball.body.pd.vel.magnitude);
        // Only the first Count entries of _items are live, so the check looks at those alone.
        Assert.DoesNotContain(ball, engine.Board.BallsOnTable._items.Take(engine.Board.BallsOnTable.Count));
    }

    [Fact]
    public void BandReflectsTheBallScaledByRestitution()
    {
        var engine = Table((0.7, 0.1));
        Ball ball = engine.GetBall(0);
        double before = 0;
        // Remembers the last positive x velocity and stops on the first step whose x velocity
        // turns negative, just after the bounce, before rolling friction lowers the reflected
        // speed.
        StrikeAndRun(engine, 0, 0.2, () =>
        {
            if (ball.body.pd.vel.x > 0) before = ball.body.pd.vel.x;
            return ball.body.pd.vel.x < 0;
        });

        double after = ball.body.pd.vel.x;
        // Compares speeds just before and after the bounce, e.g. 1.0 in and -0.73 out gives 0.73,
        // inside the accepted range.
        Assert.InRange(-after / before, 0.7, 0.76);
        Assert.True(Math.Abs(ball.body.pd.vel.y) < 1e-3);
        Assert.Equal(HitTargetTypes.BAND, ball.ballLogic.hitHistory.Last().HitType);
        Assert.Equal(1, ball.HitBandCount);
    }

    [Fact]
    public void SurfaceNamesOnlyBallsWhoseCentreIsInsideItsArea()
    {
        var table = new JSON(ShippedTable());
        table["TableObjects"].Add(new JSON(
            """{"Type": "Surface", "Id": 13, "Friction": 0.4, "Area": {"Type": "Circle", "Center": {"X": 0, "Y": 0}, "Radius": 0.1}}"""));
        var engine = new PoolEngine(table.Print());
        var surface = engine.Board.GetItems<PoolPhysics.Components.Surface>().Single();
        var named = new List<(uint id, double distance)>();
        surface.OnCollisionStay += ball => named.Add((ball.Id, ball.Position.magnitude));

        StrikeAndRun(engine, 0, 0.6);

        Assert.Contains(named, n => n.id == 1);
        // Distances were taken when the event fired, so every report must come from a ball whose
        // centre lay within radius 0.1 of the origin.
        Assert.Empty(named.Where(n => n.distance >= 0.1));
    }

    [Fact]
    public void VectorForceFieldPushesAlongItsVectorWithTheStrengthItHasNow()
    {
        // Starts from the board text of a one-ball engine, so the field is added to a table
        // holding just that ball at (-0.5, 0).
        var table = new JSON(Table((-0.5, 0)).BallPositions);
        table["TableObjects"].Add(new JSON(
            """{"Type": "VectorConstForceField", "Id": 13, "Vector": {"X": 0, "Y": 1}, "Strength": 0, "Area": {"Type": "Circle", "Center": {"X": 0, "Y": 0}, "Radius": 0.3}}"""));
        var engine = new PoolEngine(table.Print());
        var field = engine.Board.GetItems<ActionPoolPhysics.Components.VectorConstForceField>().Single();
        Ball ball = engine.GetBall(0);

        // A step inside the area with Strength 0, then a negative Strength for the rest of the way through it.
        StrikeAndRun(engine, 0, 0.3, () => ball.X > -0.25);
        // Set on the live field object, so the change must reach the running simulation; with
        // Vector (0, 1) a negative Strength pushes toward negative y, which the final Y check
        // confirms.
        field.Strength = -0.05;
        while (!engine.SimulateStep()) { }

        output.WriteLine($"ball ends at ({ball.X}, {ball.Y})");
        Assert.True(ball.Y < -0.01);
        Assert.Equal((0d, 1d), (field.Vector.x, field.Vector.y));
    }

    [Fact]
    public void DrawAndFollowDecideWhereTheCueBallEnds()
    {
        double CueEnd(double hitY)
        {
            var engine = Table((-0.5, 0), (0, 0));
            for (uint id = 1; id <= 12; id++) engine.Board.Remove(id);
            // Keeps the strike's total at 0.3 as the tip moves off centre: hitY 0.6 gives 0.3·√(1
            // − 0.36) = 0.24.
            engine.Strike(0, 0, 0, hitY, 0.3 * Math.Sqrt(1 - hitY * hitY), 0.3, 1);
            while (!engine.SimulateStep()) { }
            Assert.Equal(1, engine.GetBall(0).HitBallCount);
            return engine.GetBall(0).X;
        }
        double draw = CueEnd(-0.6), plain = CueEnd(0), follow = CueEnd(0.6);
        output.WriteLine($"cue ball ends at x = {draw}, {plain}, {follow}");
        // Draw, plain and follow must each finish at least 0.2 further along x than the previous
        // one.
        Assert.True(draw < -0.1 && plain > draw + 0.2 && follow > plain + 0.2);
    }

    [Fact]
    public void MoveBallToTablePutsEliminatedBallOnAFreeSpot()
    {
        var engine = Table((0, 0), (0.5, 0.2));
        Ball placed = engine.GetBall(1), blocker = engine.GetBall(0);
        placed.IsEliminated = true;

        engine.MoveBallToTable(1);

        Assert.False(placed.IsEliminated);
        // The placed ball must not overlap the blocker at the origin yet sit within two diameters
        // of it, and its physics body must share the reported position.
        Assert.True((placed.Position - blocker.Position).magnitude >= placed.Diameter);
        Assert.True(placed.Position.magnitude < 2 * placed.Diameter);
        Assert.Equal(placed.Position.x, placed.body.pd.pos.x);
    }
}
