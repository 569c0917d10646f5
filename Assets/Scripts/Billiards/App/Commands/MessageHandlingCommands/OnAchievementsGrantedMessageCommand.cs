/*
 * Adds each achievement listed under user_achievements in a server message to the pending
 * achievements model. It then clears that model's checked flag so the new entries count as not yet
 * checked.
 */
namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands {
	using System.Collections.Generic;
	using Assets.Scripts.Billiards.App.Models.PlayerModels;
	using JetBrains.Annotations;
	using strange.extensions.command.impl;

	public class OnAchievementsGrantedMessageCommand : Command {
		[Inject]
		public string MessageParams { get; set; }

		[Inject]
		public PlayerGamestateModel PlayerGamestateModel { get; set; }

		[Inject]
		public PendingAchievementsModel PendingAchievementsModel { get; set; }

		[CanBeNull]
		public override void Execute() {
			JSON achievementsGranted = new JSON(this.MessageParams);
			this.Parse(achievementsGranted);
		}

		private void Parse(JSON achievements) {
			List<JSON> pendingAchievements = achievements.GetField("user_achievements").list;
			foreach (JSON achievement in pendingAchievements) {
				this.PendingAchievementsModel.Add(new AchievementModel(achievement));
			}
			// This is set after the loop, so the flag is cleared even when the list is empty.
			this.PendingAchievementsModel.AchievementsChecked = false;
		}
	}
}
