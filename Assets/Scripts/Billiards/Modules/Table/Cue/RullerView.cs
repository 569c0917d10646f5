/*
 * Resizes the ruler graphics from the active cue ball to the aim target each time the ghost ball
 * reports an update. The handler is attached in StartAfterPool and removed in OnReturnToPool, so
 * it runs only while the pooled object is in use. With the ghost ball shown, the ruler stops short
 * of the ghost ball's centre by a fraction of its scaled collider radius. With the ghost ball
 * hidden, a raycast along the cue's right axis finds a band, and the ruler runs there with no
 * offset.
 */
using Assets.Scripts.Billiards.Modules.Table.Controller;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.DependencyInjection;
using Assets.Scripts.Common.Helpers;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Cue
{
	public class RullerView : StrangeBehaviour, IPoolableBehaviour
	{
		[SerializeField]
		private Scale3Component[] Rullers;

		[Inject]
		public InputEnabledModel InputEnabledModel { get; set; }

		[Inject]
		public AimingController AimArea { get; set; }

		[Inject]
		public GhostBallView GhostBall { get; set; }

		[Inject]
		public TableModel TableModel { get; set; }

		public void StartAfterPool()
		{
			GhostBall.GhostBallUpdated += onGhostBallUpdated;
		}

		public void OnReturnToPool()
		{
			// Mirrors the subscription in StartAfterPool. Without it, a pooled instance keeps
			// reacting to updates, and a reused one is subscribed twice.
			GhostBall.GhostBallUpdated -= onGhostBallUpdated;
		}

		private void onGhostBallUpdated()
		{
			RefreshRuller();
		}

		private void RefreshRuller()
		{
			// Uses Unity object truthiness, so the refresh is skipped while no cue ball is
			// assigned or it has been destroyed.
			if(TableModel.ActuallCue)
			{
				var firstBall = TableModel.ActuallCue;

				transform.position = firstBall.transform.position;
				transform.rotation = firstBall.transform.rotation;
				var startPoint = transform.TransformPoint(firstBall.transform.position);

				if(GhostBall.IsHidden)
				{
					var size = firstBall.transform.right;
					var dir = new Vector2(size.x, size.y).normalized;
					// Casts 50 units along the aim and stops at the first hit in the array whose
					// collider has a BandController. If no band is hit, the ruler widths keep
					// their previous values.
					var hits = Physics2D.RaycastAll(firstBall.transform.position, dir, 50);
					foreach(RaycastHit2D hit in hits)
					{
						if(hit.collider.GetComponent<BandController>() != null)
						{
							setRullerBetween(startPoint, transform.TransformPoint(hit.point.x, hit.point.y, 0), 0);
							break;
						}
					}
				}
				else
				{
					var endPoint = transform.TransformPoint(GhostBall.transform.position);
					// The offset is the collider radius times its x world scale times 0.85. For
					// example, radius 0.5 at scale 2 gives 0.85, so the ruler ends just inside the
					// ghost ball's edge.
					setRullerBetween(startPoint, endPoint, GhostBall.Collider.radius * GhostBall.Collider.transform.lossyScale.x * 0.85f);
				}
			}
		}

		private void setRullerBetween(Vector3 start, Vector3 end, float distanceOffset)
		{
			// Only x and y count toward the length; z is ignored.
			var currDist = Vector2.Distance(new Vector2(start.x, start.y), new Vector2(end.x, end.y));

			foreach(var ruller in Rullers)
			{
				// Every ruler gets the same width: the planar distance minus the offset.
				ruller.Width = currDist - distanceOffset;
			}
		}
	}
}
