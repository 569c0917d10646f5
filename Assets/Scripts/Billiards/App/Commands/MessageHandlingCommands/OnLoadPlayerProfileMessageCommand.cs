/*
 * Picks the parser for a profile message by its shape. A message with user_id goes to the player
 * profile signal and any other message goes to the player info signal, and both receive the
 * already parsed JSON.
 */
namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands {
	using Assets.Scripts.Billiards.App.Signals;
	using strange.extensions.command.impl;

	public class OnLoadPlayerProfileMessageCommand : Command {
		#region StrangeInjects

		[Inject]
		public string MessageParams { get; set; }

		[Inject]
		public ParsePlayerInfoSignal ParsePlayerInfoSignal { get; set; }

		[Inject]
		public ParsePlayerProfileSignal ParsePlayerProfileSignal { get; set; }
		#endregion

		public override void Execute() {
			JSON profileInfo = new JSON(this.MessageParams);
			if (profileInfo.HasField("user_id")) {
				this.ParsePlayerProfileSignal.Dispatch(profileInfo);
			} else {
				this.ParsePlayerInfoSignal.Dispatch(profileInfo);
			}
		}
	}
}
