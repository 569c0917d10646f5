/*
 * Observable profile and turn data for one side of a match, shared by the avatar, level and other
 * HUD components that listen to its values. Every value starts empty: id and level are 0, there is
 * no avatar texture, strings are empty and no turn time is left. IsPlayer is a plain flag, set by
 * the model selector, that tells the player's model from the opponent's.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation
{
    public class PlayerInformationModel
    {
        public PlayerInformationModel()
        {
            UserID = new NotifiableValue<int>(0);
            Avatar = new NotifiableValue<Texture>(null);
            AvatarFrame = new NotifiableValue<string>(string.Empty);
            AvatarView = new NotifiableValue<string>(string.Empty);
            TurnTimeLeft = new NotifiableValue<long>(0);
            Nickname = new NotifiableValue<string>(string.Empty);
            Country = new NotifiableValue<string>(string.Empty);
            Level = new NotifiableValue<int>(0);
        }

        public NotifiableValue<int> UserID { get;  set; }
        public NotifiableValue<Texture> Avatar { get;  set; }
        public NotifiableValue<string> AvatarFrame { get;  set; }
        public NotifiableValue<string> AvatarView { get;  set; }
        public NotifiableValue<long> TurnTimeLeft { get;  set; }
        public NotifiableValue<string> Nickname { get;  set; }
        public NotifiableValue<string> Country { get; set; }
        public NotifiableValue<int> Level { get; set; }
        public bool IsPlayer { get;  set; }
    }
}
