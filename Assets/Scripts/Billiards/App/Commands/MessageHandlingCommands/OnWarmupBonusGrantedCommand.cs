/*
 * Marks that the warmup bonus should be shown and stores the first match prize from the message in
 * the gamestate's extras model. The cast truncates the prize to int.
 */
namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands {
	using Assets.Scripts.Billiards.App.Models.PlayerModels;
	using JetBrains.Annotations;
	using strange.extensions.command.impl;

	public class OnWarmupBonusGrantedCommand : Command {
		[Inject]
		public string Message { get; set; }

		[Inject]
		public PlayerGamestateModel PlayerGamestateModel { get; set; }

		/// <summary>
		/// Executes the command.
		/// </summary>
		[CanBeNull]
		public override void Execute() {
			JSON warmupBonus = new JSON(this.Message);
			this.PlayerGamestateModel.PlayerGamestate.ExtrasModel.ShouldShowWarmupBonus = true;
			this.PlayerGamestateModel.PlayerGamestate.ExtrasModel.FirstMatchPrize = (int)warmupBonus.GetField("first_match_prize").n;
		}
	}
}
