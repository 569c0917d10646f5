/*
 * Wraps the pool physics engine for the table. It builds the engine from a table description,
 * creates one BallModel per ball, encodes strikes as JSON and advances the simulation in steps
 * scaled to real elapsed time. Each SimulateStep checkpoints the balls, then steps until the
 * budget is spent or the engine reports the motion finished. Afterwards each ball compares itself
 * with its checkpoint and calls back into BallHit or BallEliminated, which raise signals. An init
 * method must run before any member that uses poolEngine.
 */
using ActionPoolPhysics;
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Billiards.Modules.Table.SignalsData;
using Assets.Scripts.Common.Resources;
using PoolPhysics.Components;
using PoolPhysics.Components.Balls;
using PoolPhysics.Math;
using System;
using System.Collections.Generic;
using UnityEngine;
using BallType = PoolPhysics.Balls.BallType;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	public class PhysicsEngine
	{
		public List<BallModel> Balls = new List<BallModel>();
        /// <summary>
        /// Simulation steps per second of real time. At 1000, one step runs per elapsed
        /// millisecond.
        /// </summary>
        public uint SimRate = 1000;

        [Inject]
		public SimulationStartSignal SimulationStartSignal { get; set; }
        [Inject]
        public SimulationStopSignal SimulationStopSignal { get; set; }
        [Inject]
		public BallEliminatedSignal BallEliminatedSignal { get; set; }
		[Inject]
		public TableInitializedSignal TableInitializedSignal { get; set; }
		[Inject]
		public ChooseLevelModel ChooseLevelModel { get; set; }
		[Inject]
		public BallColidedSignal BallColidedSignal { get; set; }

		/// <summary>
		/// Invoked after the elimination signal, when assigned.
		/// </summary>
		public Action OnBallElimination;

		private PoolEngine poolEngine;
		private DateTime lastSimTimestamp;
		private int clicks;
		private UInt32 createdID = 0;
		/// <summary>
		/// True from StartSimulation until the engine finishes or TerminateSimulation clears it. It
		/// gates the step loop.
		/// </summary>
		private bool hasPendingSimulation { get; set; }

		public void InitGameMode(string tableDescription)
		{
			poolEngine = new PoolEngine(ChooseLevelModel.GetDescriptionForActualLevel());
			InitializeTable();
		}

        public void InitTrainingMode(string tableDescription)
        {
            poolEngine = new PoolEngine(tableDescription);
            InitializeTable();
        }

        public void TempFunction()
		{
			Debug.Log(poolEngine.Board.Serialize().Print(false));
		}

		public Ball GetBall(int id)
		{
			return poolEngine.GetBall(id);
		}

		public void MoveBallToTable(int id)
		{
			poolEngine.MoveBallToTable(id);
		}

		private void InitializeTable()
		{
			// Ids run from 0 to BallsCount-1, matching the engine's ball indices.
			for(var i = 0; i < poolEngine.BallsCount; i++)
				Balls.Add(BallModel.GetFromId(i, this));

			// Dispatched after every ball model exists, so listeners can read Balls.
			TableInitializedSignal.Dispatch();
		}

		public void Reset(string tableDescription)
		{
			poolEngine.BallPositions = tableDescription;
		}

		public string AddExternalParams(string data, int game_id, int game_move_id, bool hit = false)
		{
			// Parses the given JSON and adds the game id and move id, plus hit = 1 only when hit
			// is true. For example, an object with ids 7 and 3 gains game_id 7 and game_move_id 3,
			// and no hit key.
			var json = new JSON(data);
			json["game_id"] = new JSON(game_id);
			json["game_move_id"] = new JSON(game_move_id);

			if(hit)
				json["hit"] = new JSON(1);

			return json.Print(false);
		}

		/// <summary>
		/// Builds the strike record from alpha, force and spin force, each rounded to 5 decimals;
		/// ang, ball_hit_x and ball_hit_y are written as 0. It applies the record through the
		/// string overload and returns that same string.
		/// </summary>
		public string Strike(double alpha, double angle, double x, double y, double force, double spinForce, int ballId)
		{
			var nRound = 5;
			var strikeData = new JSON
			{
				["alpha"] = new JSON(Math.Round(alpha, nRound)),
				["ang"] = new JSON(0),
				["ball_hit_x"] = new JSON(0),
				["ball_hit_y"] = new JSON(0),
				["force"] = new JSON(Math.Round(force, nRound)),
				["spin_force"] = new JSON(Math.Round(spinForce, nRound)),
			};
			// Applying the printed string, not the raw doubles, means the returned string
			// reproduces exactly the strike applied here.
			string strikeDataStr = strikeData.Print(false);
			Strike(strikeDataStr);
			return strikeDataStr;
		}

		public void Strike(string strikeData)
		{
			const int nRound = 5;
			// Rounds each field again to 5 decimals, so any string input is applied at the same
			// precision as one built by the overload above.
			var json = new JSON(strikeData);
			poolEngine.Strike(
					Math.Round(json["alpha"].n, nRound),
					Math.Round(json["ang"].n, nRound),
					Math.Round(json["ball_hit_x"].n, nRound),
					Math.Round(json["ball_hit_y"].n, nRound),
					Math.Round(json["force"].n, nRound),
					Math.Round(json["spin_force"].n, nRound),
					1
				);

			// Records each ball's state right after the strike.
			PostStrike();
		}

		private void PostStrike()
		{
			foreach(var b in Balls)
				b.SetCheckpoint();
		}

		public void StartSimulation()
		{
			SimulationStartSignal.Dispatch();
			hasPendingSimulation = true;
			lastSimTimestamp = DateTime.Now;
		}

		public void SimulateStep(int steps = -1)
		{
			// With no positive step count, the count comes from wall-clock time. For example, 16
			// ms since the last call at SimRate 1000 gives round(16 × 1000 / 1000) = 16 steps. The
			// first call measures from StartSimulation.
			var simSteps = steps > 0 ? steps : (int)Math.Round((DateTime.Now - lastSimTimestamp).TotalMilliseconds * SimRate / 1000f);

			// Reset before stepping, so time spent simulating counts toward the next call's
			// budget.
			lastSimTimestamp = DateTime.Now;

			// Checkpoints before stepping, so the checks after the loop see only changes made in
			// this batch.
			foreach(var ball in Balls)
				ball.SetCheckpoint();

			for(var i = 0; i < simSteps && hasPendingSimulation; i++)
			{
				// A true return from the engine is treated as finished. The loop then ends and the
				// stop signal goes out once.
				hasPendingSimulation = !poolEngine.SimulateStep();
				if(!hasPendingSimulation)
					StopSimulation();
			}

			foreach(var b in Balls)
			{
				// The checks also run when zero steps ran; then nothing has changed and no event
				// fires.
				b.CheckIsHoleArea();
				b.CheckEliminated();
				b.CheckForHitBallEvent();
				b.CheckForBandHitEvent();
			}
		}

		/// <summary>
		/// Called from the step loop when the engine finishes, and from TerminateSimulation. It
		/// does not clear hasPendingSimulation itself.
		/// </summary>
		public void StopSimulation()
		{
			poolEngine.StopSimulation();
			SimulationStopSignal.Dispatch();
		}

		public void TerminateSimulation()
		{
			// Cleared first, so any later SimulateStep runs no steps until StartSimulation sets it
			// again.
			hasPendingSimulation = false;
			StopSimulation();
		}

		public void SetBallPositions(string data)
		{
			poolEngine.BallPositions = data;
		}

		public string GetBallPositions()
		{
			return poolEngine.BallPositions;
		}

		public string GetBallLogic()
		{
			var json = new JSON
			{
				["Logic"] = poolEngine.Board.SerializeLogic(),
				["Board"] = poolEngine.Board.Serialize()
			};
			return json.Print(false);
		}

		public double GetWorldScale()
		{
			return poolEngine.BoardScale;
		}

		public void BallEliminated(int ballId)
		{
			BallEliminatedSignal.Dispatch(ballId);

			if(OnBallElimination != null)
				OnBallElimination.Invoke();
		}

		public void BallHit(BallModel ball, CollisionTypes collisionType, double collisionImpulse)
		{
			// Forwards the ball and collision type as one signal payload.
			BallColidedSignal.Dispatch(new BallCollisionSignalData
			{
				Ball = ball,
				CollisionType = collisionType
			});
		}

		public bool HasElement(UInt32 id)
		{
			// A linear search by id over all table objects.
			var obj = poolEngine.Board.TableObjects.Find(x => x.Id == id);
			return obj != null;
		}

		/// <summary>
		/// The type parameter named Type hides System.Type inside this method. The result is null
		/// when the id is missing or the object is of another type.
		/// </summary>
		public Type GetPhysicsObject<Type>(UInt32 id) where Type : class
		{
			var obj = poolEngine.Board.TableObjects.Find(x => x.Id == id);
			var castedObject = obj as Type;
			return castedObject;
		}
	}
}
