/*
 * Shows an incoming challenge from another player as a yes/no modal and sends the answer through
 * IFriendChallengeService. The inviter is looked up by id in PlayerFriendsModel.PlayingFriends. If
 * absent, an entry is built from the notification's name and avatar URL and added there, so later
 * lookups find it. The avatar download runs as a coroutine and writes the texture onto the shared
 * friend object when it finishes. Execute retains the command until a button sends an acceptance
 * or cancelation and releases it.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Services.FriendChallenge;
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.Notifications;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class InviteFromOponentNotificationCommand : Command
    {
        [Inject]
        public IVocabularyService VocabularyService { get; set; }

        [Inject]
        public InviteFromOponentNotification InviteFromOponentNotification { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }

        [Inject]
        public IFriendChallengeService FriendChallengeService { get; set; }

        [Inject]
        public PlayerFriendsModel PlayerFriendsModel { get; set; }

        [Inject]
        public ICoroutineRunner CoroutineRunner { get; set; }

        [Inject]
        public AvatarCacheModel AvatarCacheModel { get; set; }

        [Inject]
        public ModalWindowConstructor ModalWindowConstructor { get; set; }

        [Inject]
        public BilliardsAssetManager AssetManager { get; set; }

        public override void Execute()
        {
            var id = InviteFromOponentNotification.OponentId;

            FriendSocialModel friend;

            // Checking ContainsKey before Add keeps the dictionary from throwing when the same id
            // sends another invite.
            if (PlayerFriendsModel.PlayingFriends.ContainsKey(id))
            {
                friend = PlayerFriendsModel.PlayingFriends[id];
            }
            else
            {
                // AvatarTexture starts as null and is filled in by the callback in SetAvatar;
                // Country stays empty.
                friend = new FriendSocialModel
                {
                    ID = InviteFromOponentNotification.OponentId,
                    Nickname = InviteFromOponentNotification.OpponentName,
                    Country = string.Empty,
                    AvatarURL = InviteFromOponentNotification.OpponentImgUrl,
                    AvatarTexture = null
                };

                PlayerFriendsModel.PlayingFriends.Add(friend.ID, friend);
            }

            // Strips every backslash from the URL, so "a\/b" becomes "a/b"; the cleaned value is
            // written back onto the stored friend.
            var avatarUrl = friend.AvatarURL.Replace("\\", string.Empty);

            friend.AvatarURL = avatarUrl;

            SetAvatar(friend);

            var message = VocabularyService.GetIDS("IDS_CHALLENGE_INVITE_NOTIFICATION");
            // The nickname fills the placeholder in the localized invite text.
            var textWithName = string.Format(message, friend.Nickname);

            var buttonClose = ButtonFactory.GetButtonWithText(ModalButtonOption.RED, "IDS_NO", OnChallengeDecline);
            var buttonRaceUp = ButtonFactory.GetButtonWithText(ModalButtonOption.GREEN, "IDS_YES", OnChallengeConfirm);

            var title = new TitleTextDialogWindowElement(textWithName);
            var buttonContainer = new AnswerButtonsDialogWindowElement(new[] { buttonClose, buttonRaceUp });

            ModalWindowConstructor.CreateModalWindow(Window.MODAL, title, null, buttonContainer, null);
            Retain();
        }

        void SetAvatar(FriendSocialModel friend)
        {
            // The callback closes over the friend instance, so the texture lands on the object
            // held in PlayingFriends even if the modal has already been answered.
            CoroutineRunner.StartCoroutine(AssetManager.GetAvatar(friend.ID, friend.AvatarURL, avatar => { friend.AvatarTexture = avatar; }));
        }

        void OnChallengeConfirm()
        {
            FriendChallengeService.SendChallengeAcceptation(InviteFromOponentNotification.OponentId);
            Release();
        }

        void OnChallengeDecline()
        {
            FriendChallengeService.SendChallengeCancelation(InviteFromOponentNotification.OponentId);
            Release();
        }
    }
}
