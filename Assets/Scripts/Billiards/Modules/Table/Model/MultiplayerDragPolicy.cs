/*
 * Lets only the white ball be dragged; every other ball type gets false.
 */
using PoolPhysics.Balls;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	public class MultiplayerDragPolicy : IDragPolicy
	{
		public bool CanBallBeDragged(BallModel ballModel)
		{
			if(ballModel.BallType == BallType.White)
				return true;

			return false;
		}
	}
}
