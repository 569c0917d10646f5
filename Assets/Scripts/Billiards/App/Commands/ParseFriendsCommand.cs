/*
 * Fills the player friends model from an injected JSON array of friend records. Each record
 * becomes a FriendSocialModel and is stored either in PlayingFriends, keyed by numeric id, or in
 * NotPlayingFriends, keyed by UID. Entries are written by key, so a repeated id or UID replaces
 * the earlier friend, and existing entries missing from the array stay.
 */
using strange.extensions.command.impl;
using Assets.Scripts.Common.Messages;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Friends.Signals;
using UnityEngine;
using System.Text.RegularExpressions;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class ParseFriendsCommand:Command
    {
        [Inject]
        public JSON FriendsDataJson{ get; set;}

        [Inject]
        public Assets.Scripts.Billiards.App.Models.PlayerModels.PlayerFriendsModel PlayerFriendsModel{ get; set; }

        public override void Execute()
        {
            ParseFriends();
        }

        private void ParseFriends()
        {
            // FriendsDataJson is expected to be an array; its entries are processed in order.
            var friends = FriendsDataJson.list;
            for (var i = 0; i < friends.Count; i++)
            {
                var friendData = friends[i];

                var friend = ParseFriendsData(friendData);

                // Friends with a positive user id play the game and go to PlayingFriends by id; the
                // others go to NotPlayingFriends by UID.
                if (friend.ID > 0)
                {
                    PlayerFriendsModel.PlayingFriends[friend.ID] = friend;
                }
                else
                {
                    PlayerFriendsModel.NotPlayingFriends[friend.UID] = friend;
                }
            }
        }

        private FriendSocialModel ParseFriendsData(JSON friend)
        {
            // user_id arrives as a string. For example, "42" becomes 42, while a null value
            // becomes -1 and routes the friend to NotPlayingFriends. Non-numeric text makes
            // int.Parse throw.
            var id = friend.GetField("user_id").str;
            var result = new FriendSocialModel
            {
                Nickname = Regex.Unescape(friend.GetField("display_name").str),
                ID = id == null ? -1 : int.Parse(id),
                UID = friend.GetField("user_uid").str,
                Country = friend.GetField("country").str,
                AvatarURL = friend.GetField("pic").str
            };

            return result;
        }
    }
}
