/*
 * Builds a view object for each ball in the physics engine from one of two pools and ties each to
 * its model. The preparer is initialised from the active collectible's ball view before any ball
 * is textured, and again whenever that value changes, when every ball is re-prepared. Each object
 * is scaled to its ball's diameter, given its model, and registered in AllBalls and in ListBalls.
 * On destroy, every ball in AllBalls is returned to the pool for its type.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Table.Balls.BallSpawner;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Balls
{
	public class BallsSpawner : StrangeBehaviour, IBindable
    {

		[SerializeField]
		private GameObject BallPrefab;

		[SerializeField]
		private GameObject WhiteBallPrefab;

		[Inject]
		public IInjector Injector { get; set; }

		[Inject]
		public PhysicsEngine PhysicsEngine { get; set; }

		[Inject("AllBalls")]
        public BallsCollection AllBalls {get; set;}

		[Inject]
		public TableConnectionModel TableConnectionModel { get; set; }

		[Inject]
		public App.Models.PlayerModels.PlayerGamestateModel GamestateModel{get; set;}

        /// <summary>
        /// Filled in the same order as PhysicsEngine.Balls, so index i pairs a view object with its
        /// model when textures change.
        /// </summary>
        private List<GameObject> ListBalls = new List<GameObject>();

        [Inject]
        public IPrepareBall PrepareBall { get; set; }

		[Inject]
		public PoolGlobal GlobalPool { get; set; }

        protected override void Start()
        {
            base.Start();

            // Init must run before any ball is prepared, because it sets the bundle and resets the
            // group texture counters.
            PrepareBall.Init(GamestateModel.ActiveCollectible.BallView.Value);

            foreach (BallModel ball_model in PhysicsEngine.Balls)
            {
                GameObject ballPrefab = null;

                if (ball_model.BallType == PoolPhysics.Balls.BallType.CueBall)
                {
                    ballPrefab = PrepareWhiteBall(ball_model);
                }
                else
                {
                    ballPrefab = PrepareOtherBalls(ball_model);
                }

				// The object is parented under this spawner first, so zero is the spawner's own
				// local origin.
				ballPrefab.transform.localPosition = Vector3.zero;
				float dia = (float) ball_model.Diameter;
				// Uniform scale equals the model diameter: a diameter of 0.057 gives a scale of
				// 0.057 on every axis.
				ballPrefab.transform.localScale = new Vector3(dia, dia, dia);

				BallController ball = ballPrefab.GetComponentInChildren<BallController> ();
				// Assigning Model enables the controller and syncs its position and rotation with
				// the physics ball.
				ball.Model = ball_model;
				AllBalls.AddBall(ball);
				ListBalls.Add(ballPrefab);
            }

            // Subscribed only after all balls exist, so a change re-prepares a complete ListBalls.
            GamestateModel.ActiveCollectible.BallView.ValueChanged += ChangeAllBallsTextures;
        }

        protected override void OnDestroy()
        {
            GamestateModel.ActiveCollectible.BallView.ValueChanged -= ChangeAllBallsTextures;

			Pool normalBallPool = GlobalPool.GetPool(BallPrefab);
			Pool whiteBallPool = GlobalPool.GetPool(WhiteBallPrefab);
			foreach (var ball in AllBalls.Balls)
			{
				// The cue ball goes back to the white-ball pool and every other ball to the normal
				// pool, matching where each came from.
				if(ball.Model.BallType!=PoolPhysics.Balls.BallType.CueBall)
					normalBallPool.ReturnPooledObject(ball.gameObject);
				else
					whiteBallPool.ReturnPooledObject (ball.gameObject);

			}

            base.OnDestroy();
        }

        private void ChangeAllBallsTextures()
        {
            // Re-initialising resets the group counters, so the new textures are assigned in the
            // same cycle order as at start.
            PrepareBall.Init(GamestateModel.ActiveCollectible.BallView.Value);

            for (int i = 0; i < PhysicsEngine.Balls.Count; i++)
            {
                ChangeBallTexture(ListBalls[i], PhysicsEngine.Balls[i]);
            }
        }

        private GameObject PrepareWhiteBall(BallModel ballModel)
        {
			Pool ballPool = GlobalPool.GetPool(WhiteBallPrefab);
			var go = ballPool.GetPooledObject();
			go.transform.parent = this.transform;
			// The white ball is re-injected directly after leaving the pool.
			GameObjectHelper.Reinject(go, Injector);

			go.name = "White";

			ChangeBallTexture(go, ballModel);

            return go;
        }
       
        private GameObject PrepareOtherBalls(BallModel ballModel)
        {
			Pool ballPool = GlobalPool.GetPool(BallPrefab);
            // For other balls the re-injection is handed to GetPooledObject as a callback.
            var go = ballPool.GetPooledObject(
				(x)=>GameObjectHelper.Reinject(x, Injector)
			);
			go.transform.parent = this.transform;

			ChangeBallTexture(go, ballModel);
            return go;
        }

        private void ChangeBallTexture(GameObject ballObject, BallModel ballModel)
        {
            PrepareBall.PrepareBall(ballObject, ballModel);
        }
    }
}
