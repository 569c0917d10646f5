/*
 * Holds one player's profile fields, each as a notifiable value so views can subscribe. Fields
 * start at 0 or empty, are filled from matchmaking success data and are reset by Clear. Both of
 * those write into the existing values instead of replacing them, so subscribers stay attached.
 */
using Assets.Scripts.Billiards.Modules.Lobby.Matching;
using Assets.Scripts.Common.Helpers;


namespace Assets.Scripts.ActionPool.Player
{
    public class PlayerInfoModel
    {
        public PlayerInfoModel()
        {
            // Every field exists from construction, so listeners can subscribe before any match
            // data arrives.
            InitNotifiableValues();
        }

        public NotifiableValue<int> UserID { get; set; }

        public NotifiableValue<string> Location { get; set; }

        public NotifiableValue<string> ImgUrl { get; set; }

        public NotifiableValue<string> Nickname { get; set; }

        public NotifiableValue<string> Country { get; set; }

        public NotifiableValue<string> AvatarFrame { get; set; }

        public NotifiableValue<string> AvatarView { get; set; }

        public NotifiableValue<string> Cue { get; set; }

        protected void InitNotifiableValues()
        {
            UserID = new NotifiableValue<int>(0);
            Location = new NotifiableValue<string>(string.Empty);
            ImgUrl = new NotifiableValue<string>(string.Empty);
            Nickname = new NotifiableValue<string>(string.Empty);
            Country = new NotifiableValue<string>(string.Empty);
            AvatarFrame = new NotifiableValue<string>(string.Empty);
            AvatarView = new NotifiableValue<string>(string.Empty);
            Cue = new NotifiableValue<string>(string.Empty);
        }

        /// <summary>
        /// Each assignment may notify its own listeners in turn, so a listener on one field can see
        /// other fields not yet updated; AvatarFrame is set before AvatarView.
        /// </summary>
        public void PopulateModelFromFindGameSuccessData(FindGameSuccessData data)
        {
            UserID.Value = data.UserID;
            ImgUrl.Value = data.ImgUrl;
            Location.Value = data.Location;
            Nickname.Value = data.Nickname;
            Country.Value = data.Country;
            AvatarFrame.Value = data.AvatarFrame;
            AvatarView.Value = data.AvatarView;
            Cue.Value = data.Cue;
        }

        /// <summary>
        /// OpponentAvatarLoader reads an empty AvatarView as no avatar yet, and shows a random one
        /// instead.
        /// </summary>
        public void Clear()
        {
            UserID.Value = 0;
            Location.Value = string.Empty;
            ImgUrl.Value = string.Empty;
            Nickname.Value = string.Empty;
            Country.Value = string.Empty;
            AvatarFrame.Value = string.Empty;
            AvatarView.Value = string.Empty;
            Cue.Value = string.Empty;
        }
    }

}
