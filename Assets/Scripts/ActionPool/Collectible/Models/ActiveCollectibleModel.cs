/*
 * Holds the ids of the player's currently selected cue, ball look, avatar picture and avatar frame
 * as observable values.
 */
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.ActionPool.Collectible.Models
{
    public class ActiveCollectibleModel
    {
        //Store id of current Collectible Item
        public NotifiableValue<string> ActiveCue = new NotifiableValue<string>(string.Empty);

        /// <summary>
        /// All slots start empty; AvatarFrameController skips loading while the frame id is empty.
        /// </summary>
        public NotifiableValue<string> BallView = new NotifiableValue<string>(string.Empty);

        public NotifiableValue<string> AvatarView = new NotifiableValue<string>(string.Empty);

        public NotifiableValue<string> AvatarFrame = new NotifiableValue<string>(string.Empty);
    }
}
