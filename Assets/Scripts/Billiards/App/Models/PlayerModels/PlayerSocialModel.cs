/*
 * Plain data holder for the player's identity and social fields; IsLoggedIn alone is notifiable
 * and starts false, so listeners can subscribe before login.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Models.PlayerModels
{
    public class PlayerSocialModel
    {
        public int ID { get; set; }
        public string UID { get; set; }
        public string AvatarURL { get; set; }
        public string Nickname { get; set; }
        public Texture AvatarTexture { get; set; }
        public NotifiableValue<bool> IsLoggedIn { get; set; }
        public string Country { get; set; }
        /// <summary>
        /// Reset to 0 by PlayerGamestateModel.CleanUpModel.
        /// </summary>
        public long Winnings { get; set; }
        
        public PlayerSocialModel()
        {
            IsLoggedIn = new NotifiableValue<bool>(false);
        }
    }
}
