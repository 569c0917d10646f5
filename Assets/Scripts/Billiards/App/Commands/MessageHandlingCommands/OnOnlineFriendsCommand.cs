/*
 * Updates the online state of playing friends from a message that lists the ids of friends who are
 * online. Nothing happens when the friends list is null or empty.
 */
namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands {
	using System.Collections.Generic;
	using Assets.Scripts.Billiards.App.Models.PlayerModels;
	using JetBrains.Annotations;
	using strange.extensions.command.impl;
	using UnityEngine;

	public class OnOnlineFriendsCommand : Command {
		#region StrangeInjects
		[Inject]
		public string Message { get; set; }

		[Inject]
		public PlayerFriendsModel PlayerFriendsModel { get; set; }
		#endregion

		[CanBeNull]
		public override void Execute() {
			Debug.Log("Friends online: " + this.Message);
			if (this.PlayerFriendsModel.PlayingFriends == null || this.PlayerFriendsModel.PlayingFriends.Count <= 0) {
				return;
			}
			var x = new JSON(this.Message);
			var onlinePlayersList = x.GetField("online_friends_id");
			this.ChangeOnlineAvaliability(onlinePlayersList);
		}

		private void ChangeOnlineAvaliability(JSON onlinePlayersList) {
			var onlinePlayers = onlinePlayersList.list;
			// All friends are first marked offline, so any friend missing from the list ends up
			// offline. With friends 1, 2 and 3 and a list of [2], only friend 2 is online
			// afterwards.
			foreach (KeyValuePair<int, FriendSocialModel> kvp in this.PlayerFriendsModel.PlayingFriends) {
				kvp.Value.IsLoggedIn.Value = false;
			}

			foreach (var onlinePlayer in onlinePlayers) {
				var playerId = (int)onlinePlayer.n;
				FriendSocialModel friendSocialModel = null;
				// Ids that do not belong to playing friends are skipped.
				if (this.PlayerFriendsModel.PlayingFriends.TryGetValue(playerId, out friendSocialModel)) {
					friendSocialModel.IsLoggedIn.Value = true;
				}
			}
		}
	}
}
