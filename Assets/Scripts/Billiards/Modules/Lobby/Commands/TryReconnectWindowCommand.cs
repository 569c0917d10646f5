/*
 * Closes every open window, then either reconnects at once when the auto-reconnect setting is on,
 * or shows a modal that asks the player to reconnect. The injected StartReconnecting callback and
 * the DescriptionIDS text key come from whoever fires the command, so one prompt serves different
 * reconnect targets. The modal is built from title, content and button elements, plus a tooltip
 * that points at the auto-reconnect switch.
 */
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.Tooltip;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.Settings;
using strange.extensions.command.impl;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Billiards.Modules.Lobby.Commands
{
    public class TryReconnectWindowCommand : Command
    {
        /// <summary>
        /// Shared no-op used as the Cancel handler, so pressing Cancel only closes the window.
        /// </summary>
        static UnityAction emptyAction = delegate { };

        [Inject]
        public UnityAction StartReconnecting { get; set; }

        [Inject]
        public string DescriptionIDS { get; set; }

        [Inject]
        public CloseAllWindowsSignal CloseAllWindowsSignal { get; set; }

        [Inject]
        public ModalWindowConstructor ModalWindowConstructor { get; set; }

        [Inject]
        public SettingsModel SettingsModel { get; set; }

        [Inject]
        public TooltipFactory TooltipFactory { get; set; }

        public override void Execute()
        {
            // Windows are closed before either branch, so the prompt or the reconnect flow starts
            // from an empty window stack.
            CloseAllWindowsSignal.Dispatch();
            if (SettingsModel.AutoReconnectEnabled.Value)
            {
                StartReconnecting();
            }
            else
            {
                ShowQuestion();
            }
        }

        void ShowQuestion()
        {
            GameObject cancelButton = ButtonFactory.GetButtonWithText(ModalButtonOption.BLUE, "IDS_CANCEL", emptyAction);
            // The OK button keeps the window open when clicked, so closing it is left to
            // StartReconnecting.
            GameObject okButton = ButtonFactory.GetButtonWithText(ModalButtonOption.BLUE, "IDS_OK", StartReconnecting, AdditionalButtonOption.DISABLE_CLOSE_ON_CLICK);

            var titleElement = new TitleTextDialogWindowElement("IDS_CONNECTION_LOST");
            var contentElement = new ContentTextDialogWindowElement(DescriptionIDS);
            var buttonsElement = new AnswerButtonsDialogWindowElement(cancelButton, okButton);

            ModalWindowConstructor.CreateModalWindow(Window.MODAL, titleElement, contentElement, buttonsElement, CreateTooltip());
        }

        GameObject CreateTooltip()
        {
            GameObject textGameObject = TooltipFactory.CreateTextForTooltip("IDS_TOOLTIP_SWITCH_AUTO_RECONNECT");
            // The tooltip is anchored to the top-right corner and shifted 295 units left and 265
            // units down, toward the auto-reconnect switch.
            GameObject tooltip = TooltipFactory.CreateTooltip(new App.Helpers.Anchor(App.Helpers.AnchorHorizontal.RIGHT, App.Helpers.AnchorVertical.TOP), new Vector2(-295, -265), textGameObject);
            return tooltip;
        }
    }
}
