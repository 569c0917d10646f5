/*
 * Shared drag state: three notifiable flags that start false, plus two drag areas. GetDragArea
 * returns BaseDragArea on move 0 and DragArea otherwise. Whether a ball can be dragged is
 * delegated to the injected IDragPolicy.
 */
using Assets.Scripts.Billiards.Modules.Table.Balls;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	public class DragModel
	{
		[Inject]
		public TableModel TableModel { get; set; }

		[Inject]
		public IDragPolicy DragPolicy { get; set; }

		public NotifiableValue<bool> CanDrag;
		public NotifiableValue<bool> IsBallBeingDragged;
		public NotifiableValue<bool> DisplayIndicator;

		public IDragArea BaseDragArea { get; set; }
		public IDragArea DragArea { get; set; }

		public DragModel()
		{
			CanDrag = new NotifiableValue<bool>(false);
			IsBallBeingDragged = new NotifiableValue<bool>(false);
			DisplayIndicator = new NotifiableValue<bool>(false);
		}

		public IDragArea GetDragArea()
		{
			// Any id other than 0, negatives included, uses DragArea. Either area is null until
			// assigned.
			if (TableModel.GameMoveId == 0)
				return BaseDragArea;
			else
				return DragArea;
		}


		public bool CanBallBeDragged(BallModel ballModel)
		{
			return DragPolicy.CanBallBeDragged(ballModel);
		}
	}
}
