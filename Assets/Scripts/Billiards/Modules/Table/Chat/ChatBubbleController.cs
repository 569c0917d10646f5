/*
 * Shows chat messages in the bubble of the player this component belongs to. StartAfterPool sets
 * which side the bubble opens on, based on whether Model is the local player, and subscribes to
 * DisplayChatMessage. OnReturnToPool unsubscribes. Model must be set before StartAfterPool runs.
 */
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Signals;
using DG.Tweening;
using UnityEngine;
using Assets.Scripts.Billiards.Modules.Settings;
using UnityEngine.UI;
using Assets.Scripts.Billiards.App.Models.PlayerModels;

namespace Assets.Scripts.Billiards.Modules.Table.Chat
{
	public class ChatBubbleController : StrangeBehaviour, ISetPlayerModel, IPoolableBehaviour
	{
		[Inject]
		public PlayerGamestateModel PlayerGamestateModel { get; set; }

		public PlayerInformationModel Model { get; set; }

		[Inject]
		public DisplayChatMessage DisplayChatMessage { get; set; }

		[Inject]
		public SettingsModel SettingsModel { get; set; }

        [Inject]
        public ChatModel ChatModel { get; set; }

        [SerializeField] ChatBubbleView ChatBubbleView;

		public void StartAfterPool()
		{
			this.ChatBubbleView.Right = !this.Model.IsPlayer;
            DisplayChatMessage.AddListener(DisplayMessage);
		}

        public void OnReturnToPool()
        {
            DisplayChatMessage.RemoveListener(DisplayMessage);
        }

		void DisplayMessage(int playerID, string obj)
		{
            // A message is shown only if its player ID matches this bubble's user and chat is
            // enabled. The pop sound plays only for users other than the local player.
            if ((int)this.Model.UserID == playerID && SettingsModel.ChatEnabled)
            {
                string toSpeak = obj;

                this.ChatBubbleView.playSoundOnPop = !((int) this.Model.UserID == PlayerGamestateModel.PlayerSocialModel.ID);
                this.ChatBubbleView.DisplayText(toSpeak);
            }
		}
	}
}
