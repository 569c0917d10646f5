/*
 * Scrolls an orthographic camera horizontally over the daily bonus tickets, driven by drag events
 * from the input controller on the same object. Drags move the camera directly, with a rubber-band
 * damping once it passes the collider's x range. After release, Update either glides on with the
 * last drag speed as it decays, or springs back to the nearest edge if the camera ended outside.
 * It registers itself on the shared animation model while alive.
 */
using UnityEngine;
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
using Assets.Scripts.Common.Helpers;
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.DailyBonus
{
	public class DailyBonusScrollController : StrangeBehaviour
	{
		#region serialized fields

		[SerializeField]
		Camera camera;

		#endregion
	
		#region external dependencies

		[Inject]
		public DailyBonusAnimationModel DailyBonusAnimationModel { get; set; }

		#endregion

		DailyBonusInputController inputController;
		DailyBonusTicketsList ticketsList;
		/// <summary>
		/// Set by each drag step and cleared on press or release; Update waits while it is set, so
		/// inertia and spring-back run only after the finger lifts.
		/// </summary>
		bool isMoving = false;
		float moveSpeed = 0;
		float prevDifference = 0;

		const float SNAP_TIME = 0.2f;
		const float SNAP_SPEED = 5f;

		BoxCollider2D ticketsBounds;
		float? globalDestinationToSnap;

		#region public api

		public bool IsScrollingEnabled { get; set; }

		#endregion

		#region unity callbacks

		protected override void Start ()
		{
			base.Start();

			IsScrollingEnabled = true;

			inputController = GetComponent<DailyBonusInputController>();
			ticketsList = GetComponent<DailyBonusTicketsList>();
			ticketsBounds = GetComponent<BoxCollider2D>(); 

			DailyBonusAnimationModel.ScrollController = this;
		
			// Handlers are attached only when both the input controller and the camera exist,
			// since OnMoving reads the camera without a check.
			if (inputController != null && camera != null)
			{
				inputController.Pressed += OnPressed;
				inputController.Released += OnReleased;
				inputController.Moving += OnMoving;
			}
		}

		protected override void OnDestroy ()
		{
			if (DailyBonusAnimationModel != null)
			{
				DailyBonusAnimationModel.ScrollController = null;	
			}
			
			if (inputController != null)
			{
				inputController.Pressed	-= OnPressed;
				inputController.Released	-= OnReleased;
				inputController.Moving	-= OnMoving;
			}

			base.OnDestroy();
		}

		#endregion

		#region input callbacks

		void OnPressed (Vector3 pressedPosition)
		{
			isMoving = false;
			moveSpeed = 0;
			globalDestinationToSnap = null;
		}

		void OnReleased (Vector3 releasedPosition)
		{
			// moveSpeed is kept here so the last drag speed carries on as inertia.
			isMoving = false;
			globalDestinationToSnap = null;
		}

		void OnMoving (Vector3 movingDelta)
		{
			if (!IsScrollingEnabled)
			{
				return;
			}

			float newX = camera.transform.position.x + movingDelta.x;
			camera.transform.position = new Vector3(newX, camera.transform.position.y, camera.transform.position.z);

			if (ticketsBounds != null && !IsCameraInBounds())
			{
				float viewWidth = camera.orthographicSize * 2f * camera.aspect;
				if (camera.transform.position.x < ticketsBounds.bounds.min.x)
				{
					// Moves back by a damped share of the drag. With delta 2 and view width 10: 1 -
					// 1/(2*0.55/10 + 1) is about 0.099, times 10 gives about 0.99, so about half
					// the drag is undone past the edge.
					newX = camera.transform.position.x - RubberDelta(movingDelta.x, viewWidth);
				}
				else
				{
					newX = camera.transform.position.x - RubberDelta(movingDelta.x, viewWidth);				
				}
				camera.transform.position = new Vector3(newX, camera.transform.position.y, camera.transform.position.z);
			}

			// Converts the frame's drag into a speed: a delta of 0.2 over a smoothed frame time of
			// 0.02 s gives 10 units per second.
			moveSpeed = movingDelta.x / Time.smoothDeltaTime;
			isMoving = true;
		}
		#endregion
	
		#region public api

		public float NormalizedPosition ()
		{
			// ClosestPoint clamps the camera into the bounds, giving 0 at the left edge up to 1 at
			// the right; with min 0 and width 10, a camera at x 12 returns 1.
			return (ticketsBounds.bounds.ClosestPoint(camera.transform.position).x - ticketsBounds.bounds.min.x) / ticketsBounds.bounds.size.x;
		}
		#endregion

		public void Update ()
		{
			if (!inputController.IsEnabled || !IsScrollingEnabled)
			{
				return;
			}

			if (!isMoving && ticketsBounds != null)
			{
				if (!IsCameraInBounds())
				{
					HandleBanding();
				} else if (Mathf.Abs(moveSpeed) > 0.1f)
				{
					HandleMoving();
				}
			}
		}

		#region implementation

		void HandleBanding ()
		{
			float newX;
			if (camera.transform.position.x < ticketsBounds.bounds.min.x)
			{
				// SmoothDamp starts from the current speed and reaches the nearest edge in roughly
				// SNAP_TIME; any speed left when the camera re-enters the bounds is then spent by
				// HandleMoving.
				newX = Mathf.SmoothDamp(camera.transform.position.x, ticketsBounds.bounds.min.x, ref moveSpeed, SNAP_TIME);
			}
			else
			{
				newX = Mathf.SmoothDamp(camera.transform.position.x, ticketsBounds.bounds.max.x, ref moveSpeed, SNAP_TIME);
			}
			camera.transform.position = new Vector3(newX, camera.transform.position.y, camera.transform.position.z);
		}

		void HandleMoving ()
		{
			// Each frame keeps 1 - 3 * dt of the speed: 10 units/s at dt 0.02 drops to 9.4 and
			// moves the camera 0.188; Update stops calling this once the speed falls to 0.1 or
			// below.
			moveSpeed -= moveSpeed * 3f * Time.smoothDeltaTime;
			float newX = camera.transform.position.x + moveSpeed * Time.smoothDeltaTime;
			camera.transform.position = new Vector3(newX, camera.transform.position.y, camera.transform.position.z);
		}

		bool IsCameraInBounds ()
		{
			return camera.transform.position.x >= ticketsBounds.bounds.min.x && camera.transform.position.x <= ticketsBounds.bounds.max.x;
		}

		float RubberDelta (float overStretching, float viewSize)
		{
			return (1 - (1 / ((Mathf.Abs(overStretching) * 0.55f / viewSize) + 1))) * viewSize * Mathf.Sign(overStretching);
		}

		void CalculateClosestElement ()
		{
			globalDestinationToSnap = camera.transform.position.x;
		
			if (ticketsList != null)
			{
				float target = camera.transform.position.x;
				List<GameObject> ticketsPool = ticketsList.Tickets;
				float minPosition = ticketsPool[0].transform.position.x;
			
				for(int i = 1; i < ticketsPool.Count; i++)
				{
					if (Mathf.Abs(target - ticketsPool[i].transform.position.x) < Mathf.Abs(target - minPosition))
					{
						minPosition = ticketsPool[i].transform.position.x;	
					}
				}
			
				globalDestinationToSnap = minPosition;
			}
		}

		#endregion
	}
}
