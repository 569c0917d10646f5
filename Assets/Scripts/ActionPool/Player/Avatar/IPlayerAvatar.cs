/*
 * Contract for initialising an avatar from two notifiable string values, one for its view and one
 * for its frame.
 */
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.ActionPool.Player.Avatar
{
    public interface IPlayerAvatar
    {
        void Init(NotifiableValue<string> avatarView, NotifiableValue<string> avatarFrame);
    }
}
