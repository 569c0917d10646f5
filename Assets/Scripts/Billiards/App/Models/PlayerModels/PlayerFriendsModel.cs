/*
 * Keeps friends in two maps: those not playing keyed by string, and those playing keyed by int.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.App.Models.PlayerModels
{
    public class PlayerFriendsModel : IModelCleaner
    {
        public Dictionary<string, FriendSocialModel> NotPlayingFriends;
        public Dictionary<int, FriendSocialModel> PlayingFriends;

        public PlayerFriendsModel()
        {
            NotPlayingFriends = new Dictionary<string, FriendSocialModel>();
            PlayingFriends = new Dictionary<int, FriendSocialModel>();
        }

        /// <summary>
        /// Swaps in new empty maps instead of clearing the old ones, so references taken before
        /// cleanup keep their entries.
        /// </summary>
        public void CleanUpModel()
        {
            NotPlayingFriends = new Dictionary<string, FriendSocialModel>();
            PlayingFriends = new Dictionary<int, FriendSocialModel>();
        }
    }
}
