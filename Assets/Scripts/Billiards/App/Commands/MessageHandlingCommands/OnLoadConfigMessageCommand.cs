/*
 * Parses the game config message once and dispatches the resulting JSON object, so listeners
 * receive a parsed object instead of the raw text.
 */
namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands {
	using Assets.Scripts.Billiards.App.Signals;
	using Assets.Scripts.Common.Helpers;
	using strange.extensions.command.impl;

	public class OnLoadConfigMessageCommand : Command {
		#region StrangeInjects

		[Inject]
		public string MessageParams { get; set; }

		[Inject]
		public GameConfigResultSignal GameConfigResultSignal { get; set; }

		[Inject]
		public ICoroutineRunner CoroutineRunner { get; set; }
		#endregion


		public override void Execute() {
			JSON config = new JSON(this.MessageParams);
			this.GameConfigResultSignal.Dispatch(config);
		}		
	}
}
