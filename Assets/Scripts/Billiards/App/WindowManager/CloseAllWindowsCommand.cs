/*
 * Empties the window model in one call, then dispatches CloseWindowSignal for each removed window.
 * Listeners therefore already see an empty model when each signal arrives.
 */
using System.Collections.Generic;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.WindowManager
{
    public class CloseAllWindowsCommand : Command
    {
        [Inject]
        public WindowManagerModel WindowManagerModel { get; set; }

        [Inject]
        public CloseWindowSignal CloseWindowSignal { get; set; }

        public override void Execute()
        {
            List<WindowContentVO> removedWindows = WindowManagerModel.RemoveAllWindows();
            foreach (var removedWindowVO in removedWindows)
            {
                CloseWindowSignal.Dispatch(removedWindowVO);
            }
        }
    }
}
