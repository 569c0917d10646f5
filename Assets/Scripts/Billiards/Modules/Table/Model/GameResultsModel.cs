/*
 * Pairs the player's and the opponent's result models, injected under separate names because both
 * share one type. ToString prints both on indented lines.
 */
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	public class GameResultsModel
	{
		[Inject("PlayerResultsModel")]
		public PlayerGameResultsModel PlayerResultsModel { get; set; }

		[Inject("OpponentResultsModel")]
		public PlayerGameResultsModel OpponentResultsModel { get; set; }

		public GameResultsModel()
		{
		}

		public override string ToString()
		{
			return string.Format("[GameResultsModel: \n\tPlayerResultsModel={0}, \n\tOpponentResultsModel={1}]", PlayerResultsModel, OpponentResultsModel);
		}
	}
}
