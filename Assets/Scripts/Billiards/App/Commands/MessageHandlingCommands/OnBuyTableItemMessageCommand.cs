/*
 * Handles a shop purchase reply by sending an analytics event for the bought item and then
 * dispatching the raw reply to the player-info reload signal. Success means the reply has no error
 * field, and analytics are sent only when an item object is present. An exception thrown while
 * reading fields is logged and stops the reload dispatch.
 */
namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands {
	using System;
	using Assets.Scripts.ActionPool.Analytics;
	using Assets.Scripts.Billiards.App.Signals;
	using Assets.Scripts.Billiards.App.WindowManager;
	using Assets.Scripts.Billiards.App.WindowManager.Elements;
	using Assets.Scripts.Billiards.Modules.Shop.Models;
	using Assets.Scripts.Billiards.Modules.Shop.Windows.Helpers;
	using strange.extensions.command.impl;
	using UnityEngine;

	public class OnBuyTableItemMessageCommand : Command {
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
			bool buyStatus = false;
			try {
				JSON message_json = new JSON(this.MessageParams);
				if (message_json.HasField("error")) {
				} else {
					buyStatus = true;
				}
				if (message_json.HasField("item")) {
					string item_name = message_json["item"]["id"].str;
					int item_cost = (int)message_json["item"]["price"].n;
					string currency = message_json["item"]["currency"].str;
					// Type is optional in the reply and stays empty when the item has no type
					// field.
					String type = string.Empty;
					if(message_json["item"].HasField("type")) {
						type = message_json["item"]["type"].str;
					}
					this.AnalyticsEvents.SendShopBuyItemEvent(item_name, type, item_cost, currency, buyStatus);
				}
				// This runs for failed purchases too, since the error check above only decides the
				// analytics status.
				this.OnLoadPlayerInfoSignal.Dispatch(this.MessageParams);
			} catch {
				Debug.LogError("Parse OnBuyItemMessageCommand " + this.MessageParams);
			}
		}
	}
}
