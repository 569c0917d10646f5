/*
 * Fills a player slot in the matching screen. It asks the asset manager for the avatar texture
 * and, once that arrives, shows the picture and the nickname. It also offers ways to hide the
 * picture, strip the avatar frame, and read back the texture currently shown. Every avatar lookup
 * goes through avatar.Content to an AvatarRawImage child, so that child must exist.
 */
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby.Matching
{
    class PlayerAvatarController : StrangeBehaviour
    {
        

        #region Inject Objects

        [Inject]
        public BilliardsAssetManager AssetManager { get; set; }

        #endregion

        #region Inspector fields

        [SerializeField]
        private GetContent avatar;

        [SerializeField]
        private VocabularyTextSetter playerNicknameField;

        [SerializeField]
        private GameObject waitingAnimation;

        #endregion

        public void setPlayerInfo(int id, string nickname, string imgUrl)
        {
            // The asset manager's coroutine runs on this component. The nickname is set only
            // inside the callback, so it appears together with the avatar rather than before it.
            StartCoroutine(AssetManager.GetAvatar(id, imgUrl, t =>
            {
                setPlayerAvatarTexture(t);
                setPlayerNickname(nickname);
            }));
        }

        public void HideAvatarImage()
        {
            var avatarImage = avatar.Content.GetComponentInChildren<AvatarRawImage>();
            avatarImage.enabled = false;
        }

        public void NotLoadAvatarFrame()
        {
            var avatarFrame = avatar.Content.GetComponentInChildren<AvatarFrameController>();
            // The frame's Image is destroyed first and then the AvatarFrameController itself,
            // which leaves the frame's GameObject in place without either component.
            Destroy(avatarFrame.gameObject.GetComponent<Image>());
            Destroy(avatarFrame);
        }

        public void setPlayerNickname(string nickname)
        {
            // The nickname is passed as the setter's IDS value, and the setter is enabled only
            // after that value is assigned.
            playerNicknameField.IDS = nickname;
            playerNicknameField.enabled = true;
        }

        public void setPlayerAvatarTexture(Texture texture)
        {
            // The waiting animation is hidden as soon as any texture arrives.
            waitingAnimation.SetActive(false);

            var avatarImage = avatar.Content.GetComponentInChildren<AvatarRawImage>();
            // The image fades to full opacity over 0.3 s. OnDestroy kills this fade through the
            // same AvatarRawImage.
            avatarImage.DOFade(1, 0.3f);

            avatarImage.SetCenterTexture(texture);
            avatarImage.enabled = true;
        }

        public Texture Avatar
        {
            get
            {
                // This returns whatever texture the AvatarRawImage currently holds, which may not
                // yet be a loaded avatar.
                return avatar.Content.GetComponentInChildren<AvatarRawImage>().texture;
            }
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            avatar.Content.GetComponentInChildren<AvatarRawImage>().DOKill();
        }
    }
}
