/*
 * Keeps a list of ball controllers without duplicates and raises BallAdded or BallRemoved only
 * when the list really changes. Adding a ball already present, or removing one that is absent,
 * does nothing and fires no event.
 */
using Assets.Scripts.Billiards.Modules.Table.Balls;
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	public class BallsCollection : IBallsCollection
	{
		public event Action<BallController> BallAdded;
		public event Action<BallController> BallRemoved;

		private List<BallController> balls;
		public IEnumerable<BallController> Balls => balls;

		public BallsCollection()
		{
			balls = new List<BallController>();
		}

		public void AddBall(BallController ball)
		{
			if(!balls.Contains(ball))
			{
				balls.Add(ball);

				if(BallAdded != null)
					BallAdded.Invoke(ball);
			}
		}

		public void RemoveBall(BallController ball)
		{
			if(balls.Contains(ball))
			{
				balls.Remove(ball);

				if(BallRemoved != null)
					BallRemoved.Invoke(ball);
			}
		}
	}
}
