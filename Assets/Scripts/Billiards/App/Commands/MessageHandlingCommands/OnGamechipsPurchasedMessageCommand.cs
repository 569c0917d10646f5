/*
 * Passes the raw purchase message, unparsed, to the gamechips-purchased signal.
 */
namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands {
	using Assets.Scripts.Billiards.App.Signals;
	using strange.extensions.command.impl;

	public class OnGamechipsPurchasedMessageCommand : Command {
		#region StrangeInjects

		[Inject]
		public string MessageParams { get; set; }

		[Inject]
		public GamechipsPurchasedSignal GamechipsPurchasedSignal { get; set; }
		#endregion

		public override void Execute() {
			this.GamechipsPurchasedSignal.Dispatch(this.MessageParams);
		}
	}
}
