/*
 * Binds every IPlayerAvatar on this object and its children to the local player's active avatar
 * and frame values once at Start, so the views follow later changes to that collectible.
 */
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Common.Helpers;


namespace Assets.Scripts.ActionPool.Player.Avatar
{
    public class UserAvatarModelLoad : StrangeBehaviour
    {
        [Inject]
        public PlayerGamestateModel GamestateModel { get; set; }

        protected override void Start()
        {
            base.Start();
            var components = GetComponentsInChildren<IPlayerAvatar>();

            foreach (var avatar in components)
            {
                avatar.Init(GamestateModel.ActiveCollectible.AvatarView, GamestateModel.ActiveCollectible.AvatarFrame);
            }
        }
    }
}
