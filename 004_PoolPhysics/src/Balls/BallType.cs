namespace PoolPhysics.Balls {
	public enum BallType {
		/// <summary>
		/// Unknown is -1 so that the real types start at 0.
		/// </summary>
		Unknown = -1,
		White = 0,
		Black = 1,
		Type1 = 2,
		Type2 = 3
	}
}
