/*
 * Applies total winnings from a highscores message to the player and to playing friends. Once
 * every entry has been applied, it dispatches a signal.
 */
namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands {
	using System.Collections.Generic;
	using Assets.Scripts.Billiards.App.Models.PlayerModels;
	using Assets.Scripts.Billiards.App.Signals;
	using JetBrains.Annotations;
	using strange.extensions.command.impl;

	public class OnFriendsTotalWinningsCommand : Command {
		[Inject]
		public PlayerFriendsModel PlayerFriendsModel { get; set; }

		[Inject]
		public PlayerGamestateModel GamestateModel { get; set; }

		[Inject]
		public FinishedParsingTotalWinningsSignal FinishedParsingTotalWinningsSignal { get; set; }

		[Inject]
		public string Message { get; set; }

		[CanBeNull]
		public override void Execute() {
			JSON highscores = new JSON(this.Message);
			this.ParseTotalWinningsForFriends(highscores);
			// The signal is dispatched only after every highscore entry has been applied.
			this.FinishedParsingTotalWinningsSignal.Dispatch();
		}

		private void ParseTotalWinningsForFriends(JSON totalWinningsData) {
			JSON externalHighscores = totalWinningsData.GetField("highscores");
			List<JSON> highscores = externalHighscores.list;

			for (int i = 0; i < highscores.Count; i++) {
				JSON totalWinningsItem = highscores[i];
				this.SetTotalWinningsFor(totalWinningsItem);
			}
		}

		/// <summary>
		/// The player's own winnings only ever rise: with 500 stored, an entry of 300 leaves 500
		/// and an entry of 800 sets 800. A friend's winnings are overwritten whatever the value.
		/// Entries for users who are neither the player nor a playing friend are ignored.
		/// </summary>
		private void SetTotalWinningsFor(JSON totalWinningsItem) {
			long winnings = (long)totalWinningsItem.GetField("total_winnings").n;
			int userId = (int)totalWinningsItem.GetField("user_id").n;

			if (userId == this.GamestateModel.PlayerSocialModel.ID && this.GamestateModel.PlayerSocialModel.Winnings < winnings) {
				this.GamestateModel.PlayerSocialModel.Winnings = winnings;
			}

			// The null check lets this run before the friends list exists.
			if (this.PlayerFriendsModel.PlayingFriends != null && this.PlayerFriendsModel.PlayingFriends.ContainsKey(userId)) {
				this.PlayerFriendsModel.PlayingFriends[userId].Winnings = winnings;
			}
		}
	}
}
