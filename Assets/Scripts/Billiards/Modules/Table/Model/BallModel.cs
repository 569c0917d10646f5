/*
 * Wraps one ball in the physics engine, looked up by id on each access rather than cached. The
 * engine calls SetCheckpoint on its balls before a batch of steps and the Check methods after it.
 * Each Check compares current state with the checkpoint and reports a change back through the
 * engine, which raises the matching signal. The checkpoint must be taken first, or the comparisons
 * use stale values.
 */
using Assets.Scripts.Billiards.Modules.Table.Balls;
using UnityEngine;
using PoolPhysics.Balls;
using PoolPhysics.Components.Balls;
using Assets.Scripts.Billiards.Modules.Table.SignalsData;
using PoolPhysics.Math;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	public class BallModel
	{
		public int Id { get; private set; }
		public BallType BallType => Model.BallType;
		public uint Power
		{
			get { return Model.Power; }
			set { Model.Power = value; }
		}
		/// <summary>
		/// Fetched through the engine each time, so every property below reads live physics state.
		/// </summary>
		public Ball Model => physicsEngine.GetBall(Id);
		public double Mass => Model.body.ps.mass;
		public double Diameter => Model.Diameter;
		public double X => Model.X;
		public double Y => Model.Y;
		public bool IsUnderTable => Model.IsEliminated;
		public bool IsEliminated => Model.IsEliminated;
		/// <summary>
		/// IsUnderTable, IsInHoleArea and IsInHoleAreaBottom all read the same eliminated flag. A
		/// ball therefore counts as in the hole area exactly when it is eliminated.
		/// </summary>
		public bool IsInHoleArea => Model.IsEliminated;
		public bool IsInHoleAreaBottom => Model.IsEliminated;
		public int HitBallCount => Model.HitBallCount;
		public int HitBandCount => Model.HitBandCount;
		public double CollisionImpulse => 0;
		public Vector2 Position
		{
			get { return new Vector2((float)X, (float)Y); }
			set { Model.Position = new Vector2d(value.x, value.y); }
		}
		/// <summary>
		/// World y is the physics y negated: physics (1.2, 0.5) maps to world (1.2, -0.5). Position
		/// keeps the physics sign.
		/// </summary>
		public Vector2 WorldPosition => new Vector2((float)X, (float)-Y);

		private bool cpIsEliminated;
		private int cpHitBallCount;
		private int cpHitBandCount;
		private bool cpIsInHoleArea;
		private PhysicsEngine physicsEngine;

		public BallModel(int id, PhysicsEngine physicsEngine)
		{
			Id = id;
			this.physicsEngine = physicsEngine;
		}

		public void SetCheckpoint()
		{
			cpIsEliminated = IsEliminated;
			cpHitBallCount = HitBallCount;
			cpHitBandCount = HitBandCount;
			cpIsInHoleArea = IsInHoleArea;
		}

		/// <summary>
		/// Fires a pocket hit only on the transition into the area since the checkpoint, so a ball
		/// already there does not report again.
		/// </summary>
		public void CheckIsHoleArea()
		{
			if (IsInHoleArea && !cpIsInHoleArea)
				physicsEngine.BallHit(this, CollisionTypes.Pocket, CollisionImpulse);
		}

		public void CheckEliminated()
		{
			if (IsEliminated && !cpIsEliminated)
				physicsEngine.BallEliminated(Id);
		}

		/// <summary>
		/// Any increase counts once. Going from 2 to 4 ball hits within one batch dispatches a
		/// single event.
		/// </summary>
		public void CheckForHitBallEvent()
		{
			if(HitBallCount > cpHitBallCount)
				physicsEngine.BallHit(this, CollisionTypes.Ball, CollisionImpulse);
		}

		public void CheckForBandHitEvent()
		{
			if (HitBandCount > cpHitBandCount)
				physicsEngine.BallHit(this, CollisionTypes.Band, CollisionImpulse);
		}

		public void move_ball_to_table()
		{
			physicsEngine.MoveBallToTable(Id);
		}

		public float[,] GetRotationMatrix()
		{
			return Model.RotationMatrix;
		}
		
		public static BallModel GetFromId(int id, PhysicsEngine physicsEngine)
		{
			return new BallModel(id, physicsEngine);
		}
	}
}
