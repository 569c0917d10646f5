/*
 * Drives the challenge button for one friend. It hides itself when the user ID is unset or is the
 * player's own, and on click it sends an invitation through IFriendChallengeService. It then
 * disables itself and shows a sent label for 15 seconds before restoring the challenge label. The
 * delayed re-enable is a DOTween call, which OnDestroy kills so that it cannot touch a destroyed
 * button.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.App.Services.FriendChallenge
{
	public class FriendChallengeButton : StrangeBehaviour
	{
		[Inject]
		public IFriendChallengeService FriendChallengeService { get; set; }

		[Inject]
		public AppStateModel AppStateModel { get; set; }

		[Inject]
		public PlayerGamestateModel PlayerGamestateModel { get; set; }

		[Inject]
		public PlayerFriendsModel PlayerFriendsModel { get; set; }

		/// <summary>
		/// 0 means no friend is assigned, and CheckButtonAvaliability hides the button while it is
		/// 0.
		/// </summary>
		public int friendID = 0;
		[SerializeField] private Image challengeButtonImage;
		public Button button;
		public VocabularyTextSetter buttonText;

		private Tween reenableChallengeTween;

		private float reenableDelay = 15f;

		protected override void OnDestroy()
		{
			base.OnDestroy();
			if (null != reenableChallengeTween)
			{
				// Kill(false) stops the tween without completing it, so ReenableChallange is not
				// called after destruction.
				reenableChallengeTween.Kill(false);
			}
		}

		protected override void Start()
		{
			base.Start();
			CheckButtonAvaliability();
		}

		private void CheckButtonAvaliability()
		{
			// Skips the check while injection has not yet set the model.
			if (null == PlayerGamestateModel)
			{
				return;
			}
			// Hiding is one-way here: no branch sets the button active again.
			if (this.friendID == this.PlayerGamestateModel.PlayerSocialModel.ID || this.friendID == 0)
			{
				this.button.gameObject.SetActive(false);
			}
			
		}

		public void OnClick()
		{
			if (null != button)
			{
				button.interactable = false;
				this.buttonText.Set("IDS_CHALLANGE_NOTIFICATION_SENT");
				// The final true makes the delay ignore Time.timeScale, so the button is
				// re-enabled after 15 real seconds even if the game is paused.
				this.reenableChallengeTween = DOVirtual.DelayedCall(reenableDelay, ReenableChallange, true);
			}
			FriendSocialModel friendModel = PlayerFriendsModel.PlayingFriends[friendID];
			FriendChallengeService.SendInvitation(friendModel);
		}

		private void ReenableChallange()
		{
			this.button.interactable = true;
			this.buttonText.Set("IDS_CHALLENGE");
		}

		internal void SetUserId(int userID)
		{
			friendID = userID;
			CheckButtonAvaliability();
		}
	}

}
