/*
 * On start, reports the player's equipped avatar view, avatar frame, cue and ball view, each
 * converted with ToString, in one main-lobby-shown analytics event.
 */
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.ActionPool.Analytics.Components
{
    public class AnalyticsMainLobbyScreen : StrangeBehaviour
    {
        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }
        
        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        protected override void Start()
        {
            base.Start();
            // Each ActiveCollectible entry is read through its Value; a null Value makes ToString
            // throw, and then no event is sent.
            string avatarview = PlayerGamestateModel.ActiveCollectible.AvatarView.Value.ToString();
            string frame = PlayerGamestateModel.ActiveCollectible.AvatarFrame.Value.ToString();
            string cue = PlayerGamestateModel.ActiveCollectible.ActiveCue.Value.ToString();
            string balls = PlayerGamestateModel.ActiveCollectible.BallView.Value.ToString();
            AnalyticsEvents.SendShowMainLobbyScreenEvent(avatarview, frame, cue, balls );
        }
    }
}
