/*
 * Plain data class of settable properties, an int UserID and seven strings such as Nickname,
 * Country and Cue, with no logic.
 */
namespace Assets.Scripts.Billiards.Modules.Lobby.Matching
{
    public class FindGameSuccessData
    {
        public int UserID { get; set; }

        public string Location { get; set; }

        public string ImgUrl { get; set; }

        public string Nickname { get; set; }

        public string Country { get; set; }

        public string AvatarFrame { get; set; }

        public string AvatarView { get; set; }

        public string Cue { get; set; }
    }
}
