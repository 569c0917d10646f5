/*
 * Sends friend challenge messages (invite, accept and cancel) to the game server, and maps the
 * server's invite, cancel, accept and challenge replies to injected signals. GamestateService
 * instantiates it on connect as an IGamestateServiceHandler. It gets its message handler only from
 * InitHandlers, so every Send method needs InitHandlers to have run first. Each payload is a small
 * JSON object keyed by the opponent.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Notifications;
using strange.extensions.injector.api;

namespace Assets.Scripts.Billiards.App.Services.FriendChallenge
{
	public class FriendChallengeService : IFriendChallengeService, IGamestateServiceHandler
	{
		/// <summary>
		/// Not injected. InitHandlers sets it to the connecting GamestateService, and it is null
		/// until then.
		/// </summary>
		private IMessageHandler messageHandler { get; set; }

		[Inject]
		public OnInviteOponentMessageSignal OnInviteOponent { get; set; }

		[Inject]
		public OnCancelInviteMessageSignal OnCancelInvite { get; set; }

		[Inject]
		public OnAcceptInviteMessageSignal OnAcceptInvite { get; set; }

		[Inject]
		public OnChallengeMessageSignal OnChallenge { get; set; }

		public FriendChallengeService()
		{
		}

		/// <summary>
		/// Registers each injected signal for its message id, including cancel replies.
		/// </summary>
		public void InitHandlers(GamestateService gamestateService)
		{
			// Each AddMessageHandler call replaces any earlier signal registered for the same id.
			this.messageHandler = gamestateService;
			this.messageHandler.AddMessageHandler(LogicMessage.INVITE_OPONENT, OnInviteOponent);
			this.messageHandler.AddMessageHandler(LogicMessage.CANCEL_INVITE, OnCancelInvite);
			this.messageHandler.AddMessageHandler(LogicMessage.ACCEPT_INVITE, OnAcceptInvite);
			this.messageHandler.AddMessageHandler(LogicMessage.CHALLENGE, OnChallenge);
		}


		public void SendInvitation(FriendSocialModel friendModel)
		{
			JSON msg = new JSON();
			// Both the numeric ID and the UID are sent, along with the friend's avatar URL and
			// nickname.
			msg.AddField("oponent_id", friendModel.ID);
			msg.AddField("opponent_uid", friendModel.UID);
			msg.AddField("opponent_img_url", friendModel.AvatarURL);
			msg.AddField("opponent_name", friendModel.Nickname);
			this.messageHandler.SendMessage(LogicMessage.INVITE_OPONENT, msg.ToString());
		}

		public void SendChallengeAcceptation(int userID)
		{
			JSON msg = new JSON();
			// Accept and cancel carry only the given user id, under the same oponent_id key that
			// the invitation uses.
			msg.AddField("oponent_id", userID);
			this.messageHandler.SendMessage(LogicMessage.ACCEPT_INVITE, msg.ToString());
		}

		public void SendChallengeCancelation(int userID)
		{
			JSON msg = new JSON();
			msg.AddField("oponent_id", userID);
			this.messageHandler.SendMessage(LogicMessage.CANCEL_INVITE, msg.ToString());
		}
	}

}
