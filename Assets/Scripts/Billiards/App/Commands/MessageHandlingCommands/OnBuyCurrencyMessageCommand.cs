/*
 * Handles the server reply to buying currency with gold. It records an analytics event when the
 * reply names an item, then forwards the raw reply to the player-info reload signal. Any exception
 * while parsing or reading fields is caught and logged, which also skips the reload dispatch.
 */
namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands {
	using Assets.Scripts.ActionPool.Analytics;
	using Assets.Scripts.Billiards.App.Signals;
	using Assets.Scripts.Billiards.App.WindowManager;
	using Assets.Scripts.Billiards.App.WindowManager.Elements;
	using Assets.Scripts.Billiards.Modules.Shop.Models;
	using Assets.Scripts.Billiards.Modules.Shop.Windows.Helpers;
	using strange.extensions.command.impl;
	using UnityEngine;

	public class OnBuyCurrencyMessageCommand : Command {
		#region StrangeInjects

		[Inject]
		public string MessageParams { get; set; }
		[Inject]
		public AnalyticsEvents AnalyticsEvents { get; set; }

		[Inject]
		public OnLoadPlayerInfoSignal OnLoadPlayerInfoSignal { get; set; }
		#endregion

		#region Services

		#endregion
		public override void Execute() {
			// The purchase counts as successful exactly when the reply has no error field.
			bool buyStatus = false;
			try {
				JSON message_json = new JSON(this.MessageParams);
				if (message_json.HasField("error")) {
				} else {
					buyStatus = true;
				}
				if (message_json.HasField("item")) {
					string item_name = message_json["item"]["id"].str;
					// The price is truncated toward zero by the cast, so 49.9 becomes 49.
					int item_cost = (int)message_json["item"]["price"].n;

					this.AnalyticsEvents.SendShopBuyCurrencyByGoldItemEvent(item_name, item_cost, buyStatus);
				}
				this.OnLoadPlayerInfoSignal.Dispatch(this.MessageParams);
			} catch {
				Debug.LogError("Parse OnBuyItemMessageCommand " + this.MessageParams);
			}
		}		
	}
}
