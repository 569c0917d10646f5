/*
 * Turns Unity's OnApplicationFocus callback into injected signals: gaining focus dispatches
 * AppInFocusSignal and losing it dispatches AppOutOfFocusSignal.
 */
using Assets.Scripts.Billiards.App.Signals;

namespace Assets.Scripts.Common.Helpers
{
    public class AppFocusNotifier : StrangeBehaviour
    {
        [Inject]
        public AppInFocusSignal AppInFocusSignal { get; set; }

        [Inject]
        public AppOutOfFocusSignal AppOutOfFocusSignal { get; set; }

        void OnApplicationFocus(bool focused)
        {
            if (focused)
            {
                AppInFocusSignal.Dispatch();
            }
            else
            {
                AppOutOfFocusSignal.Dispatch();
            }
        }
    }
}
