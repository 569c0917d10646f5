namespace PoolPhysics.Balls {
	public enum BallType {
		/// <summary>
		/// Unknown is -1 so that the real types start at 0.
		/// </summary>
		Unknown = -1,
		White = 0,
		Black = 1,
		Type1 = 2,
		Type2 = 3,
		// The names the game's scripts use for the same values.
		NotSet = Unknown, None = Unknown, Undefined = Unknown, UNSPECIFIED = Unknown,
		WHITE = White, CUE = White, CueBall = White,
		BLACK = Black, Eight = Black, EightBall = Black, Pool = Black,
		SOLIDS = Type1, SOLID = Type1, Spots = Type1, GroupA = Type1, Snooker = Type1,
		STRIPES = Type2, STRIPED = Type2, Stripes = Type2, GroupB = Type2
	}
}
