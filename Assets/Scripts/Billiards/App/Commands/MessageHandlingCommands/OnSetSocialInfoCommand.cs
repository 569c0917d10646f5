/*
 * Logs the social info message text and changes no state.
 */
namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands {
	using strange.extensions.command.impl;
	using UnityEngine;

	public class OnSetSocialInfoCommand : Command {
		#region StrangeInjects

		[Inject]
		public string MessageParams { get; set; }
		#region Services

		#endregion

		public override void Execute() {
			Debug.Log("OnSetSocialInfoCommand: " + this.MessageParams);
		}

		#endregion
	}
}
