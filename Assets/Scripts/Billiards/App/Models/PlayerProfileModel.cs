/*
 * Plain field container for a player's profile: identity, coins, avatar, highest break, country
 * and a nested statistics model, with the avatar texture notifiable so listeners can react when it
 * is set.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Models
{
    public class PlayerProfileModel
    {
        public int UserID;
        public int Coins;
        public int TotalWonCoins;
        public string Nick;
        public NotifiableValue<Texture> AvatarTexture;
        public string AvatarUrl;
        public int HighestBreak;
        public string Country;
        public PlayerProfileGameStatisticsModel gamesStatistics;
    }
}
