/*
 * Forwards the raw gold purchase message, unparsed, to the gold-purchased signal.
 */
namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands {
	using Assets.Scripts.Billiards.App.Signals;
	using strange.extensions.command.impl;

	public class OnGoldPurchasedMessageCommand : Command {
		#region StrangeInjects

		[Inject]
		public string MessageParams { get; set; }

		[Inject]
		public GoldPurchasedSignal GoldPurchasedSignal { get; set; }
		#endregion

		public override void Execute() {
			this.GoldPurchasedSignal.Dispatch(this.MessageParams);
		}
	}
}
