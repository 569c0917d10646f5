/*
 * Shows an error dialog when the reply to accepting an invite has an error field, and otherwise
 * does nothing. While the dialog is open the command stays retained, and the OK button's callback
 * releases it, so its lifetime lasts until the user responds.
 */
namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands {
	using Assets.Scripts.Billiards.App.ModalWindowsManager;
	using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
	using Assets.Scripts.Billiards.App.WindowManager;
	using strange.extensions.command.impl;
	using UnityEngine;
	using Window = Assets.Scripts.Billiards.App.WindowManager.Window;

	public class OnAcceptInviteMessageCommand : Command {
		#region Services
		#endregion

		#region StrangeInjects

		[Inject]
		public string MessageParams { get; set; }

		[Inject]
		public ModalWindowConstructor ModalWindowConstructor { get; set; }
		#endregion

		public override void Execute() {
			JSON invite_response_data = JSON.Create(this.MessageParams);
			Debug.Log(this.MessageParams);
			if (invite_response_data.HasField("error")) {
				// The OK button is wired to OnOK, which is where the command's retained lifetime
				// ends.
				GameObject continue_btn = ButtonFactory.GetButtonWithText(ModalButtonOption.BLUE, "IDS_OK", this.OnOK);
				TitleTextDialogWindowElement titleTextElement = new TitleTextDialogWindowElement("IDS_CHALLANGE_UNSUCCESSFUL");
				AnswerButtonsDialogWindowElement answerButtons = new AnswerButtonsDialogWindowElement(new GameObject[1] { continue_btn });
				this.ModalWindowConstructor.CreateModalWindow(Window.MODAL, titleTextElement, null, answerButtons);
				// Retain keeps the command alive after Execute returns. OnOK is the only place
				// that releases it, so the command stays retained until the button is pressed.
				this.Retain();
			}
		}

		private void OnOK() {
			this.Release();
		}
	}
}
