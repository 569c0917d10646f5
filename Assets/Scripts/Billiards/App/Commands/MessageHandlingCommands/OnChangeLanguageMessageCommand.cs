/*
 * Forwards a server-requested language change. The raw message is always logged, and the language
 * string is dispatched on the change-language signal only when the message has a language field.
 */
namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands {
	using Assets.Scripts.Billiards.App.Signals;
	using strange.extensions.command.impl;
	using UnityEngine;

	public class OnChangeLanguageMessageCommand : Command {
		#region StrangeInjects

		[Inject]
		public string MessageParams { get; set; }

		[Inject]
		public ChangeLanguageSignal ChangeLanguageSignal { get; set; }

		#endregion

		public override void Execute() {
			JSON message_json = new JSON(this.MessageParams);
			Debug.Log("ChangeLanguageFromServer: " + this.MessageParams);
			if (message_json.HasField("language")) {
				this.ChangeLanguageSignal.Dispatch(message_json["language"].str);
			}

		}
	}
}
