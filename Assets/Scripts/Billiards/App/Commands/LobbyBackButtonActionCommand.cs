/*
 * Decides what the lobby back action does, based on the state machine's current state. While
 * matching cup players, it does nothing if the cup forbids leaving and asks for confirmation if
 * the main player is still in play; otherwise it goes back. Training goes back at once, and the
 * tutorial asks before skipping. Other states go back unless they are the main lobby, connecting
 * to a table, or login. Every path that leaves uses the same GO_BACK transition.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.Cup;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class LobbyBackButtonActionCommand : Command
    {
        [Inject]
        public AppStateModel AppStateModel { get; set; } 
        
        [Inject]
        public CupModel CupModel { get; set; }
        
        [Inject]
        public ModalWindowConstructor ModalWindowConstructor { get; set; }

        [Inject]
        public AppTutorialModel AppTutorialModel { get; set; }

        public override void Execute()
        {
            if (AppStateModel.FSM.CurrentState == AppStates.MATCHING_CUP_PLAYERS)
            {
                // When canGoBack is false, the press is swallowed during matching with no prompt.
                if (CupModel.canGoBack == false)
                {
                    return;
                }

                if (CupModel.mainPlayerStillInPlay)
                {
                    CreateLeaveCupWindow();
                }
                else 
                {
                    AppStateModel.FSM.ChangeState(AppTransitions.GO_BACK);
                }
            }
            else if (AppStateModel.FSM.CurrentState == AppStates.TRAINING)
            {
                // Training leaves immediately, without a confirmation prompt.
                OnClosePracticeMode();
            }
            else if (AppStateModel.FSM.CurrentState == AppStates.TUTORIAL)
            {
                CreateLeaveTutorialWindow();
            }
            else if (CanGoBack())
            {
                AppStateModel.FSM.ChangeState(AppTransitions.GO_BACK);
            }
        }

        /// <summary>
        /// Lists the states where back has nowhere to go, so the press is ignored there. MAIN_LOBBY
        /// and LOGIN are the states where the Android handler offers to quit instead.
        /// </summary>
        private bool CanGoBack()
        {
            return AppStateModel.FSM.CurrentState != AppStates.MAIN_LOBBY && 
                    AppStateModel.FSM.CurrentState != AppStates.CONNECTING_TO_TABLE && 
                    AppStateModel.FSM.CurrentState != AppStates.LOGIN;
        }

        /// <summary>
        /// Yes uses the same GO_BACK transition as the direct training path, and No has an empty
        /// action.
        /// </summary>
        internal void CreateLeaveTrainingWindow()
        {
            var buttonClose = ButtonFactory.GetButtonWithText(ModalButtonOption.RED, "IDS_NO", () => { });
            var buttonConfirm = ButtonFactory.GetButtonWithText(ModalButtonOption.GREEN, "IDS_YES", OnClosePracticeMode);
            var title = new TitleTextDialogWindowElement("IDS_QUESTION_EXIT_TRAINING");
            var buttonContainer = new AnswerButtonsDialogWindowElement(new[] { buttonClose, buttonConfirm });

            ModalWindowConstructor.CreateModalWindow(Window.MODAL, title, null, buttonContainer, null);
        }

        internal void CreateLeaveTutorialWindow()
        {
            var buttonClose = ButtonFactory.GetButtonWithText(ModalButtonOption.BLUE, "IDS_CANCEL", () => { });
            var buttonConfirm = ButtonFactory.GetButtonWithText(ModalButtonOption.BLUE, "IDS_OK", OnCloseTutorialMode);

            var title = new TitleTextDialogWindowElement("IDS_QUESTION_SKIP_TUTORIAL");
            var buttonContainer = new AnswerButtonsDialogWindowElement(new[] { buttonClose, buttonConfirm });

            ModalWindowConstructor.CreateModalWindow(Window.MODAL, title, null, buttonContainer, null);
        }

        internal void CreateLeaveCupWindow()
        {
            var buttonClose = ButtonFactory.GetButtonWithText(ModalButtonOption.RED, "IDS_NO", () => { });
            // Confirming that the player wants to leave the cup fires GO_BACK through
            // OnClosePracticeMode, the same handler that the training case uses.
            var buttonConfirm = ButtonFactory.GetButtonWithText(ModalButtonOption.GREEN, "IDS_YES", OnClosePracticeMode);
            var title = new TitleTextDialogWindowElement("IDS_CONFIRM_LEAVE_CUP");
            var buttonContainer = new AnswerButtonsDialogWindowElement(new[] { buttonClose, buttonConfirm });

            ModalWindowConstructor.CreateModalWindow(Window.MODAL, title, null, buttonContainer, null);
        }

        void OnClosePracticeMode()
        {
            AppStateModel.FSM.ChangeState(AppTransitions.GO_BACK);
        }

        void OnCloseTutorialMode()
        {
            // TutorialReady is cleared before leaving. After this, a back press in TUTORIAL with
            // no windows open is ignored by the Android handler until the flag is set again.
            AppTutorialModel.TutorialReady = false;
            AppStateModel.FSM.ChangeState(AppTransitions.GO_BACK);
        }
    }
}
