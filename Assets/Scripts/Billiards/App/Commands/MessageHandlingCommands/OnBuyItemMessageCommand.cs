/*
 * Parses a buy-item reply inside a try block. If parsing or a field lookup throws, it logs the raw
 * message text instead of letting the exception propagate.
 */
namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands {
	using Assets.Scripts.Billiards.App.Signals;
	using Assets.Scripts.Billiards.App.WindowManager;
	using Assets.Scripts.Billiards.App.WindowManager.Elements;
	using Assets.Scripts.Billiards.Modules.Shop.Models;
	using Assets.Scripts.Billiards.Modules.Shop.Windows.Helpers;
	using strange.extensions.command.impl;
	using UnityEngine;

	public class OnBuyItemMessageCommand : Command {
		#region StrangeInjects

		[Inject]
		public string MessageParams { get; set; }
		#endregion

		#region Services

		#endregion
		public override void Execute() {
			try {
				JSON message_json = new JSON(this.MessageParams);
				// Status is checked before error, so a reply that carries both fields takes the
				// first branch.
				if (message_json.HasField("status")) {
				} else if (message_json.HasField("error")) {
				}
			} catch {
				Debug.LogError("Parse OnBuyItemMessageCommand " + this.MessageParams);
			}
		}

		
	}
}
