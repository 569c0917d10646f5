/*
 * Handles a hardware back press by choosing one of four outcomes in a fixed order: ignore it, open
 * the concede prompt, ask whether to quit the app, or pass it on through BackButtonPressedSignal.
 * ShouldBeIgnored runs first, so its checks win over all the others. The concede and quit prompts
 * only appear when WindowManagerModel reports no open windows. The quit prompt is built here with
 * ModalWindowConstructor, and only its OK button exits the app.
 */
using Assets.Scripts.Billiards.App.Logic.Models;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class AndroidBackButtonCommand : Command
    {
        [Inject]
        public WindowManagerModel WindowManagerModel { get; set; }

        [Inject]
        public BackButtonPressedSignal BackButtonPressedSignal { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public ShowConcedeWindowSignal ShowConcedeWindowSignal { get; set; }

        [Inject]
        public ModalWindowConstructor ModalWindowConstructor { get; set; }
        
        [Inject]
        public LogicConnectionStatusModel LogicConnectionStatusModel { get; set; } 
        
        [Inject]
        public AppTutorialModel AppTutorialModel { get; set; }

        [Inject]
        public AndroidBackButtonStateModel AndroidBackButtonStateModel { get; set; }

        public override void Execute()
        {
            // The ignore checks come first. For example, with no windows open in TUTORIAL before
            // the tutorial is ready, nothing is dispatched at all.
            if (ShouldBeIgnored())
            {
                return;
            }

            // The concede and quit state sets don't overlap (PLAYING_GAME versus MAIN_LOBBY or
            // LOGIN), so their order only matters relative to the ignore checks.
            if (ShouldShowConcedeWindow())
            {
                ShowConcedeWindowSignal.Dispatch();
            }
            else if (ShouldShowCloseAppWindow())
            {
                CreateCloseAppWindow();
            }
            else
            {
                // This is reached whenever a window is open, or when no window is open in a state
                // that none of the cases above cover.
                BackButtonPressedSignal.Dispatch();
            }
        }

        protected bool ShouldBeIgnored()
        {
            // The IsActive flag turns back handling off entirely, before any window or state
            // check.
            if (!AndroidBackButtonStateModel.IsActive)
            {
                return true;
            }

            if (WindowManagerModel.Count == 0 && AppStateModel.FSM.CurrentState == AppStates.CONNECTING_TO_TABLE)
            {
                return true;
            }

            if (LogicConnectionStatusModel.ReconnectionNotificationActive)
            {
                return true;
            }

            if (WindowManagerModel.Count == 0 && AppStateModel.FSM.CurrentState == AppStates.TUTORIAL && !AppTutorialModel.TutorialReady)
            {
                return true;
            }

            return false;
        }

        protected bool ShouldShowConcedeWindow()
        {
            return WindowManagerModel.Count == 0 && AppStateModel.FSM.CurrentState == AppStates.PLAYING_GAME;
        }

        protected bool ShouldShowCloseAppWindow()
        {
            return WindowManagerModel.Count == 0 && IsInQuittingState();
        }

        /// <summary>
        /// This is virtual so that a subclass can change which states make back offer to quit.
        /// </summary>
        virtual protected bool IsInQuittingState()
        {
            return AppStateModel.FSM.CurrentState == AppStates.MAIN_LOBBY || AppStateModel.FSM.CurrentState == AppStates.LOGIN;
        }

        internal void CreateCloseAppWindow()
        {
            // Cancel has an empty action; only the OK button does anything.
            var buttonCancel = ButtonFactory.GetButtonWithText(ModalButtonOption.BLUE, "IDS_CANCEL", () => { });
            var buttonExitApp = ButtonFactory.GetButtonWithText(ModalButtonOption.BLUE, "IDS_OK", OnQuitApplcation);

            var title = new TitleTextDialogWindowElement("IDS_QUESTION_EXIT_GAME");
            var buttonContainer = new AnswerButtonsDialogWindowElement(new[] { buttonCancel, buttonExitApp });

            ModalWindowConstructor.CreateModalWindow(Window.MODAL, title, null, buttonContainer, null);
        }

        void OnQuitApplcation()
        {
            Application.Quit();
        }
    }
}
