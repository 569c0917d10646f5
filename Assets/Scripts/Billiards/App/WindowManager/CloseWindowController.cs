/*
 * UI behaviour whose OnClick dispatches CloseTopWindowSignal, exposed through a property named
 * CloseWindowSignal.
 */
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.App.WindowManager
{
    public class CloseWindowController : StrangeBehaviour
    {
        public CloseWindowController()
        {
        }

        [Inject]
        public CloseTopWindowSignal CloseWindowSignal { get; set; }

        public void OnClick()
        {
            CloseWindowSignal.Dispatch();
        }
    }
}
