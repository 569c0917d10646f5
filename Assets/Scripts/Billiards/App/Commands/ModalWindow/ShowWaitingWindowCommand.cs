/*
 * Shows a modal waiting dialog with no buttons. Its title is the injected IDS string and its body
 * is an indicator element.
 */
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
using Assets.Scripts.Billiards.App.WindowManager;
using strange.extensions.command.impl;
using UnityEngine.Events;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Commands.ModalWindow
{
    class ShowWaitingWindowCommand : Command
    {

        [Inject] public ModalWindowConstructor ModalWindowConstructor { get; set; }
        [Inject] public strange.extensions.injector.api.IInjector IInjector { get; set; }
        /// <summary>
        /// Injected by type string, so it is the string value supplied when this command is
        /// triggered.
        /// </summary>
        [Inject] public string IDS { get; set; }


        public ShowWaitingWindowCommand()
        {
        }

        public override void Execute()
        {
            TitleTextDialogWindowElement titleText = new TitleTextDialogWindowElement(IDS);
            // The indicator element receives the injector itself rather than resolved
            // dependencies.
            IndicatorWindowElement indicator = new IndicatorWindowElement(IInjector);
            // No button element is passed, so this command gives the dialog no dismiss button.
            ModalWindowConstructor.CreateModalWindow(Window.MODAL, titleText, indicator, null, null);
        }
    }
}
