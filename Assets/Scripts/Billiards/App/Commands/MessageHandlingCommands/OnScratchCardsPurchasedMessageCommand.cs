/*
 * Forwards the raw scratch card purchase message, unparsed, to the scratch-cards-purchased signal.
 */
namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands {
	using Assets.Scripts.Billiards.App.Signals;
	using strange.extensions.command.impl;

	public class OnScratchCardsPurchasedMessageCommand : Command {
		#region StrangeInjects

		[Inject]
		public string MessageParams { get; set; }

		[Inject]
		public ScratchCardsPurchasedSignal ScratchCardsPurchased { get; set; }
		#endregion

		public override void Execute() {
			this.ScratchCardsPurchased.Dispatch(this.MessageParams);
		}
	}
}
