/*
 * Tells the player that returning to a table failed. It builds a modal window from a title, a
 * content text and one blue OK button, all given as text IDs rather than literal strings, and
 * passes them to ModalWindowConstructor.
 */
using strange.extensions.command.impl;

using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
using Assets.Scripts.Billiards.App.WindowManager;

using Assets.Scripts.Common.Modules.LanguageSettings.Model;

using strange.extensions.injector.api;

using Assets.Scripts.Billiards.Modules.Rankings.Views;

namespace Assets.Scripts.Billiards.Modules.Lobby.Commands
{
	class FailReconnectingToTableCommand : Command
	{
		[Inject]
		public ModalWindowConstructor ModalWindowConstructor { get; set; }
		[Inject]
		public IInjector IInjector { get; set; }

		public override void Execute()
		{
			// The OK callback itself does nothing.
			var okButton = ButtonFactory.GetButtonWithText(ModalButtonOption.BLUE, "IDS_OK", () => { });
			var titleElement = new TitleTextDialogWindowElement("IDS_FAILED_TO_CONNECT");
			var contentElement = new ContentTextDialogWindowElement("IDS_GAME_HAS_ENDED");
			var buttonsElement = new AnswerButtonsDialogWindowElement(new [] { okButton });
			ModalWindowConstructor.CreateModalWindow(Window.MODAL, titleElement, contentElement, buttonsElement, null);
		}
	}
}
