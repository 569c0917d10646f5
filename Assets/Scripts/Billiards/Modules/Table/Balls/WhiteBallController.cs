/*
 * Declares an empty StrangeBehaviour with no members of its own.
 */
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.Balls
{
	public class WhiteBallController : StrangeBehaviour
	{
	}
}
