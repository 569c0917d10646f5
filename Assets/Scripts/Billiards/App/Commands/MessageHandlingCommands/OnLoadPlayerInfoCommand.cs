/*
 * Dispatches a player-info reply for parsing when it contains player_info. If it contains error
 * instead, the printed JSON is logged as an error, and any other reply is ignored.
 */
namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands {
	using Assets.Scripts.Billiards.App.Signals;
	using strange.extensions.command.impl;
	using UnityEngine;

	public class OnLoadPlayerInfoCommand : Command {
		#region StrangeInjects

		[Inject]
		public string playerInfo { get; set; }

		[Inject]
		public ParsePlayerInfoSignal ParsePlayerInfoSignal { get; set; }
		#endregion

		public override void Execute() {
			JSON data = new JSON(this.playerInfo);
			if (data.HasField("player_info")) {
				this.ParsePlayerInfoSignal.Dispatch(data);
			} else if (data.HasField("error")) {
				Debug.LogError(data.Print(true));
			}
		}
	}
}
