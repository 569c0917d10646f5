/*
 * Lets the player drag a ball to a new spot on the table with the mouse, then keeps or rejects the
 * drop. Start subscribes to the press and release events of every ball's InputController, and
 * keeps that wiring current as balls are added to or removed from AllBalls. A press starts a drag
 * only when DragModel allows it for that ball and it is the local player's turn. Update then moves
 * the ball under the cursor each frame. A release, or DragModel's dragging flag turning false,
 * ends the drag: the drop is kept if the spot is free and inside the drag area, otherwise the ball
 * goes back to where it started.
 */
using Assets.Scripts.Billiards.Components;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using UnityEngine;
using strange.extensions.signal.impl;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.Balls
{
	public class DragBallsController : StrangeBehaviour
	{
		[Inject("AllBalls")]
		public BallsCollection AllBalls { get; set; }

		[Inject]
		public DragModel DragModel { get; set; }

        [Inject]
        public TableModel TableModel { get; set; }

		[Inject]
		public BallMoveStartSignal BallMoveStart { get; set; }

		[Inject]
		public BallMoveStopSignal BallMoveStop { get; set; }

        [Inject]
        public App.Models.PlayerModels.PlayerGamestateModel GamestateModel { get; set; }

        [Inject("TableCamera")]
        public GameObject CameraObject { get; set; }

		Camera Camera;

		Vector3 beforeDragPosition;
		BallController draggedBall;
		/// <summary>
		/// Assigning swaps the dragged ball. The previous ball's controller is re-enabled and the
		/// saved start position cleared. Then the new ball's controller is disabled for the drag
		/// and its local position is saved so a rejected drop can restore it. Assigning null just
		/// ends the current drag.
		/// </summary>
		BallController DraggedBall
		{
			set
			{
				if (draggedBall != null)
				{
					draggedBall.enabled = true;
					beforeDragPosition = Vector3.zero;
				}

				draggedBall = value;

				if (draggedBall != null)
				{
					draggedBall.enabled = false;
					beforeDragPosition = draggedBall.transform.localPosition;
				}
			}
		}

		protected override void Start()
		{
			base.Start();
            Camera = CameraObject.GetComponent<Camera>();

			foreach (var ball in AllBalls.Balls)
			{
				registerBallToMove(ball);
			}

			DragModel.IsBallBeingDragged.ValueChanged += onIsBallBeingDraggedChanged;
			AllBalls.BallAdded += registerBallToMove;
			AllBalls.BallRemoved += unregisterBallFromMove;
		}

        protected override void OnDestroy()
        {
			base.OnDestroy();

            foreach (var ball in AllBalls.Balls) 
            {
                unregisterBallFromMove(ball);
            }

            AllBalls.BallAdded -= registerBallToMove;
            AllBalls.BallRemoved -= unregisterBallFromMove;

            DragModel.IsBallBeingDragged.ValueChanged -= onIsBallBeingDraggedChanged;
        }

        private void onIsBallBeingDraggedChanged()
        {
			// A false IsBallBeingDragged ends any drag in progress, the same way a mouse release
			// does.
			if (!DragModel.IsBallBeingDragged)
			{
				endDrag();
			}
        }

		void registerBallToMove(BallController ball)
		{
			var input = ball.GetComponent<InputController>();

			if (input != null)
			{
				input.Released += onReleased;
				input.Pressed += onPressed;
                input.ReleasedOutside += onReleasedOutside;
			}
		}

		void unregisterBallFromMove(BallController ball)
		{
			if (ball == null)
			{
				return;
			}

			var input = ball.GetComponent<InputController>();

			if (input != null)
			{
				input.Released -= onReleased;
				input.Pressed -= onPressed;
                input.ReleasedOutside -= onReleasedOutside;
			}
		}

        void onPressed(InputController obj)
        {
            var ball = obj.GetComponent<BallController>();

            // All three must hold: dragging is allowed now, this ball may be dragged, and the
            // local player's ID matches the table's current turn ID.
            if (DragModel.CanDrag && DragModel.CanBallBeDragged(ball.Model) && GamestateModel.PlayerSocialModel.ID == (int) TableModel.PlayerTurnID)
            {
				DraggedBall = ball;

				BallMoveStart.Dispatch(ball);
			}
        }

        void onReleased(InputController obj)
		{
			endDrag();
		}

        void onReleasedOutside(InputController obj)
        {
            endDrag();
        }

        void endDrag()
		{
			if (draggedBall != null)
			{
				// The ball is read before DraggedBall is cleared, so BallMoveStop still receives
				// it after draggedBall becomes null.
				var ball = draggedBall.GetComponent<BallController>();

				if (isProperBallPosition())
				{
					dragSuccess();
				}
				else 
				{
					dragFailure();
				}

				DraggedBall = null;

				BallMoveStop.Dispatch(ball);
			}
		}

		bool isProperBallPosition()
		{
			var collider = draggedBall.GetComponent<CircleCollider2D>();

			var ballPosition = new Vector2(draggedBall.transform.position.x, draggedBall.transform.position.y);

			// The test radius is the collider radius times the ball's world x scale, e.g. radius
			// 0.5 at scale 2 checks a circle of 1 world unit.
			var overlapColliders = Physics2D.OverlapCircleAll(ballPosition, collider.radius * draggedBall.transform.lossyScale.x);

			foreach (var overlapCollider in overlapColliders) 
			{
				if (overlapCollider.gameObject != draggedBall.gameObject) 
				{
					// Touching another ball, a band or a force field makes the spot invalid;
					// overlaps with any other collider are ignored.
					if (overlapCollider.gameObject.GetComponent<BallController>() != null ||
						overlapCollider.gameObject.GetComponent<Controller.BandController>() != null ||
						overlapCollider.gameObject.GetComponent<Controller.ForceFieldController>() != null) 
					{
						return false;
					}
				}
			}

			// Check if ball is placed in eligible area
			if (DragModel.GetDragArea().IsWithinDropableArea(draggedBall.transform.position))
			{
				return true;
			}

			return false;
		}

		void dragFailure()
		{
			draggedBall.transform.localPosition = beforeDragPosition;
            draggedBall.SetViewPosition();
		}

		void dragSuccess()
		{
            // Only z changes on a successful drop, to the ball's OverTableZ; x and y stay where
            // the drag left them.
            draggedBall.transform.localPosition = new Vector3(draggedBall.transform.localPosition.x, draggedBall.transform.localPosition.y, draggedBall.OverTableZ);
            draggedBall.SetViewPosition();
		}

		void Update()
		{
			if (draggedBall != null)
			{
				var point = Camera.ScreenToWorldPoint(Input.mousePosition);

				var position = new Vector3(point.x, point.y, 19f);

				draggedBall.transform.position = position;

				// SetViewPosition is called only on frames where the current spot is valid.
				if (isProperBallPosition())
				{
					draggedBall.SetViewPosition();
				}
			}
		}
	}
}
