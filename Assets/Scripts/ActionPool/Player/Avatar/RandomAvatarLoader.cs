/*
 * Shows a random avatar with a fixed frame on every IPlayerAvatar under this object. Each call
 * creates new notifiable values and picks an avatar name whose collectible icon the asset manager
 * returns. It then binds the views, so they show the chosen values at once.
 */
using Assets.Scripts.ActionPool.Collectible;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Common.Helpers;
using UnityEngine;


namespace Assets.Scripts.ActionPool.Player.Avatar
{
    public class RandomAvatarLoader : StrangeBehaviour
    {
        [Inject]
        public BilliardsAssetManager AssetManager { get; set; }

        private NotifiableValue<string> AvatarView { get; set; }
        private NotifiableValue<string> AvatarFrame { get; set; }

        private string LastUsedAvatarId;

        private int AvatarMaxNumber = 27;

        public void LoadAvatar()
        {
            AvatarFrame = new NotifiableValue<string>(string.Empty);
            AvatarView = new NotifiableValue<string>(string.Empty);
            AvatarView.Value = GetRandomAvatarId();
            AvatarFrame.Value = "AvatarFrame0";
            var avatarComponents = GetComponentsInChildren<IPlayerAvatar>();

            foreach (var avatar in avatarComponents)
            {
                avatar.Init(AvatarView, AvatarFrame);
            }
        }

        private string GetRandomAvatarId()
        {
            string generatedId = GenerateRandomAvatarId();
            // A name whose icon lookup fails is replaced by a fresh roll.
            if (AssetManager.GetCollectibleIcon(CollectibleType.AVATAR_VIEW, generatedId))
            {
                return generatedId;
            }
            return GetRandomAvatarId();
        }

        private string GenerateRandomAvatarId()
        {
            // Range with int bounds excludes the maximum, so the name ends in 0 to 26. A roll that
            // matches the last name, such as avatarview5 twice in a row, is rolled again.
            int random = Random.Range(0, AvatarMaxNumber);
            string generatedAvatar = "avatarview" + random;
            if (generatedAvatar == LastUsedAvatarId)
            {
                return GenerateRandomAvatarId();
            }
            LastUsedAvatarId = generatedAvatar;
            return generatedAvatar;
        }
    }
}
