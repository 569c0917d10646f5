/*
 * Shows an avatar picture and a frame picked by two notifiable asset names. Init binds the
 * controller to a pair of values and applies both at once. After that it reloads the matching
 * texture from BilliardsAssetManager whenever either value changes. Binding again, or destroying
 * the object, first detaches the handlers from the previous pair.
 */
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Common.Helpers;
using UnityEngine;


namespace Assets.Scripts.ActionPool.Player.Avatar
{
    public class AvatarViewController : StrangeBehaviour, IPlayerAvatar
    {
        [SerializeField]
        private ChangeableRawImage AvatarImage;

        [SerializeField]
        private ChangeableRawImage FrameImage;

        private NotifiableValue<string> avatarView;

        private NotifiableValue<string> avatarFrame;

        [Inject]
        public BilliardsAssetManager BilliardsAssetManager { get; set; }

        public void Init(NotifiableValue<string> avatarView, NotifiableValue<string> avatarFrame)
        {
            // Without this step, re-binding to new values would leave the old values still driving
            // these images.
            RemoveListeners();
            this.avatarView = avatarView;
            this.avatarFrame = avatarFrame;
            this.avatarView.ValueChanged += ChangeAvatarImage;
            this.avatarFrame.ValueChanged += ChangeFrameImage;
            // Applied now so the current names show without waiting for a change.
            ChangeAvatarImage();
            ChangeFrameImage();
        }

        protected override void OnDestroy()
        {
            RemoveListeners();
            base.OnDestroy();
        }

        private void RemoveListeners()
        {
            if (avatarView != null)
            {
                avatarView.ValueChanged -= ChangeAvatarImage;
            }

            if (avatarFrame != null)
            {
                avatarFrame.ValueChanged -= ChangeFrameImage;
            }
        }

        private void ChangeAvatarImage()
        {
            string avatarName = avatarView.Value;
            AvatarImage.SetCenterTexture(GetTextureByName(avatarName));
        }

        private void ChangeFrameImage()
        {
            string frameName = avatarFrame.Value;
            FrameImage.SetCenterTexture(GetTextureByName(frameName));
        }

        /// <summary>
        /// A null or empty name skips the asset lookup and returns null, so the image gets a null
        /// texture. Any other name is looked up by its exact asset name.
        /// </summary>
        private Texture GetTextureByName(string assetName)
        {
            if (!string.IsNullOrEmpty(assetName))
            {
                Texture texture = BilliardsAssetManager.GetByName<Texture>(assetName);
                return texture;
            }

            return null;
        }
    }
}
