/*
 * Rebuilds the friends ranking list as the user IDs, which are the dictionary keys, of the
 * player's playing friends; with no friends it becomes an empty list rather than null.
 */
using System.Collections.Generic;
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Rankings.Models;

namespace Assets.Scripts.Billiards.Modules.Lobby.Commands
{
	public class CreateTotalWinningsListCommand : Command
	{
		[Inject]
		public PlayerFriendsModel PlayerFriendsModel { get; set; }

		[Inject]
		public FriendsRankingListModel FriendsRankingListModel { get; set; }

		public override void Execute()
		{
			Dictionary<int, FriendSocialModel> playingFriends = PlayerFriendsModel.PlayingFriends;
			// A fresh list replaces the old one, so IDs from an earlier run never linger.
			FriendsRankingListModel.FriendRankingList = new List<int>();

			foreach (var friend in playingFriends)
			{
				FriendsRankingListModel.FriendRankingList.Add(friend.Key);
			}
		}
	}
}
