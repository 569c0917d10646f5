/*
 * Copies the reward points from a game results message into the player's inventory currency.
 */
namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands {
	using Assets.Scripts.Billiards.App.Models.PlayerModels;
	using strange.extensions.command.impl;

	public class OnGamestateGameResultsCommand : Command {
		[Inject]
		public PlayerGamestateModel PlayerGamestateModel { get; set; }

		[Inject]
		public string MessageParams { get; set; }

		public override void Execute() {
			var json = new JSON(MessageParams);

			// The cast truncates the number to int, so 12.7 becomes 12.
			int rewardPoints = (int)json["rewardPoints"].n;
			PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.RewardPoints.Value = rewardPoints;
		}
	}
}
