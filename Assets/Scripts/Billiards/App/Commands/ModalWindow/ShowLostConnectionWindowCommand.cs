/*
 * Shows a modal error dialog for a lost connection. It builds a title element and a row with one
 * blue button, and hands them to the injected ModalWindowConstructor to display in the MODAL
 * window slot.
 */
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
using Assets.Scripts.Billiards.App.WindowManager;
using strange.extensions.command.impl;
using UnityEngine.Events;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Commands.ModalWindow
{
    class ShowLostConnectionWindowCommand : Command
    {
        static UnityAction onTryAgainClickCallback;

        [Inject]
        public ModalWindowConstructor ModalWindowConstructor { get; set; }

        public ShowLostConnectionWindowCommand()
        {
        }

        public override void Execute()
        {
            // The click callback is an empty lambda, so this command attaches no action of its own
            // to the button.
            GameObject okButton = ButtonFactory.GetButtonWithText(ModalButtonOption.BLUE, "IDS_OK", () => { });
            
            TitleTextDialogWindowElement titleText = new TitleTextDialogWindowElement("IDS_ERROR_LOST_CONNECTION");
            AnswerButtonsDialogWindowElement buttons = new AnswerButtonsDialogWindowElement(new []{ okButton });
            // The indicator and last element slots are passed as null, so this dialog supplies
            // just a title and the button row.
            ModalWindowConstructor.CreateModalWindow(Window.MODAL, titleText, null, buttons, null);
        }
    }
}
