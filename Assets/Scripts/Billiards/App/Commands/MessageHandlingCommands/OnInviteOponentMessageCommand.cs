/*
 * Turns an invite message from an opponent into an invite notification and queues it with the
 * lobby notification manager.
 */
namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands {
	using Assets.Scripts.Billiards.App.Signals;
	using Assets.Scripts.Billiards.Modules.Notifications;
	using strange.extensions.command.impl;

	public class OnInviteOponentMessageCommand : Command {
		#region StrangeInjects

		[Inject]
		public string MessageParams { get; set; }

		[Inject]
		public LobbyNotificationManagerModel LobbyNotificationManager { get; set; }

		[Inject]
		public NewNotificationSignal<InviteFromOponentNotification> NewNotification { get; set; }
		#endregion

		public override void Execute() {
			JSON json = new JSON(this.MessageParams);

			// The gamestate command queues invitations with a non-zero external flag the same way.
			LobbyNotificationManager.EnqueueNotification(InviteFromOponentNotification.FromJSON(json));
		}
	}
}
