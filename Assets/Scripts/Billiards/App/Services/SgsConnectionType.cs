/*
 * Names the two server connection kinds, gamestate and location, as string constants.
 */
namespace Assets.Scripts.Billiards.App.Services
{
	public class SgsConnectionType
	{
		public const string GAMESTATE = "gamestate";
		public const string LOCATION = "location";
	}
}
