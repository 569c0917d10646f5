/*
 * Binds every IPlayerAvatar on this object and its children to the opponent model's avatar and
 * frame values. This happens once at Start and again whenever LoadAvatar is called, and the views
 * then follow later changes to those values.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;


namespace Assets.Scripts.ActionPool.Player.Avatar
{
    public class OpponentAvatarModelLoad : StrangeBehaviour
    {
        [Inject("OpponentPlayerInfoModel")]
        public PlayerInfoModel OpponentPlayerInfoModel { get; set; }

        protected override void Start()
        {
            base.Start();
            LoadAvatar();
        }

        public void LoadAvatar()
        {
            var avatarComponents = GetComponentsInChildren<IPlayerAvatar>();

            foreach (var avatar in avatarComponents)
            {
                avatar.Init(OpponentPlayerInfoModel.AvatarView, OpponentPlayerInfoModel.AvatarFrame);
            }
        }
    }
}
