using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.Rankings.Models
{
    /// <summary>
    /// The user ids of the playing friends for the friends ranking.
    /// </summary>
    public class FriendsRankingListModel
    {
        public List<int> FriendRankingList = new List<int>();
    }
}
