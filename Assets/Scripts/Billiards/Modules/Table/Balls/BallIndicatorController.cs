/*
 * Shows or hides this game object as a marker on its parent ball when the local player may aim at
 * that ball. Visibility is recomputed on start, whenever the player's remaining ball count
 * changes, and whenever input is enabled or disabled. StartAfterPool must run before any update,
 * since it resolves the parent BallController that the checks read.
 */
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using PoolPhysics.Balls;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Balls
{
	public class BallIndicatorController : StrangeBehaviour, IPoolableBehaviour
	{
		[Inject]
		public Model.TableModel TableModel { get; set; }
		[Inject]
		public Model.InputEnabledModel InputEnabledModel { get; set; }
		
		//============================================================
		
		private BallController BallController;
		
		//============================================================
		
		private void InputModelChanged(Model.InputEnabledModel model)
		{
			// The zero-delay DOTween call runs UpdateStatus on a later update instead of inside
			// the input event callback.
			DOVirtual.DelayedCall(0, UpdateStatus);
		}
		
		private void UpdateStatus()
		{
			// The && short-circuits, so SelectBall runs only after every precondition passes.
			if (CanSelectBall() && SelectBall())
			{
				Show();
			}
			else
			{
				Hide();
			}
		}

		private bool CanSelectBall()
		{
			if (TableModel.PlayerBalls == BallType.None)
			{
				return false;
			}

			if (!TableModel.IsMyTurn())
			{
				return false;
			}

			if (!InputEnabledModel.IsEnabled)
			{
				return false;
			}

			if (BallController.Model.IsEliminated)
			{
				return false;
			}

			return true;
		}

		private bool SelectBall()
		{
			var ballType = BallController.Model.BallType;
			
			if (TableModel.PlayerBalls == ballType)
			{
				return true;
			}

			// Once no balls of the player's type remain, the eight ball becomes the marked target
			// instead.
			if (TableModel.CountBallsByType(TableModel.PlayerBalls) == 0 && ballType == BallType.Eight)
			{
				return true;
			}

			return false;
		}

		private void Show()
		{
			gameObject.SetActive(true);
		}

		private void Hide()
		{
			gameObject.SetActive(false);
		}
		
		//============================================================
		
		public void StartAfterPool()
		{
			// This must precede UpdateStatus, which dereferences BallController.Model.
			BallController = transform.GetComponentInParent<BallController>();
			TableModel.BallsLeftPlayer.ValueChanged += UpdateStatus;
			InputEnabledModel.InputEnabled += InputModelChanged;
			InputEnabledModel.InputDisabled += InputModelChanged;
			UpdateStatus();
		}

		public void OnReturnToPool()
		{
			// This removes exactly the handlers added in StartAfterPool, so a pooled instance
			// stops updating until it is started again.
			TableModel.BallsLeftPlayer.ValueChanged -= UpdateStatus;
			InputEnabledModel.InputEnabled -= InputModelChanged;
			InputEnabledModel.InputDisabled -= InputModelChanged;
		}
	}
}
