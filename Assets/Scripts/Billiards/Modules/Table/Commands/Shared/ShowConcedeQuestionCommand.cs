/*
 * Asks the player to confirm conceding through a modal window. Confirming dispatches
 * ConcedeConfirmedSignal, and the command stays retained until either button is pressed.
 */
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using strange.extensions.command.impl;
using UnityEngine.Events;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Shared
{
    public class ShowConcedeQuestionCommand : Command
    {
        [Inject]
        public ConcedeConfirmedSignal ConcedeConfirmSignal { get; set; }

        [Inject]
        public ModalWindowConstructor ModalWindowConstructor { get; set; }

        public override void Execute()
        {
            // The red IDS_NO button calls OnConcedeDecline and the green IDS_YES button calls
            // OnConcedeConfirm.
            var buttonConcede = ButtonFactory.GetButtonWithText(ModalButtonOption.RED, "IDS_NO",
                OnConcedeDecline);
            var buttonCancel = ButtonFactory.GetButtonWithText(ModalButtonOption.GREEN, "IDS_YES",
                OnConcedeConfirm);

            TitleTextDialogWindowElement title = new TitleTextDialogWindowElement("IDS_SURRENDER_WARNING");
            var buttonsElement = new AnswerButtonsDialogWindowElement(new[] { buttonConcede, buttonCancel });
            ModalWindowConstructor.CreateModalWindow(Window.MODAL, title, null, buttonsElement);
            
            // Retain keeps the command alive for the button callbacks; each callback calls Release
            // and nothing else here does, so the window must end through one of the buttons.
            Retain();
        }

        private void OnConcedeConfirm()
        {
            ConcedeConfirmSignal.Dispatch();
            Release();
        }

        private void OnConcedeDecline()
        {
            Release();
        }
    }
}
