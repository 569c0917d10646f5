/*
 * StrangeIoC command that hides the model's top window and announces it.
 */
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.WindowManager
{
    internal class CloseTopWindowCommand : Command
    {
        public CloseTopWindowCommand()
        {
        }

        [Inject]
        public WindowManagerModel WindowManagerModel { get; set; }

        [Inject]
        public CloseWindowSignal CloseWindowSignal { get; set; }

        public override void Execute()
        {
            var window = WindowManagerModel.HideWindow();
            // A null result means nothing was hidden, and then no CloseWindowSignal is sent.
            if (window != null)
            {
                CloseWindowSignal.Dispatch(window);
            }
        }
    }
}
