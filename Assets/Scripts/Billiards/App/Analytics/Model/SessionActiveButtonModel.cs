/*
 * Remembers the last clicked button for analytics, and clears it five seconds after a non-empty
 * value is set.
 */
using DG.Tweening;

namespace Assets.Scripts.Billiards.App.Analytics.Model
{
    public class SessionActiveButtonModel
    {
        private string clickedButton;

        public SessionActiveButtonModel()
        {
            clickedButton = string.Empty;
        }

        public string ClickedButton
        {
            get { return clickedButton; }
            set
            {
                clickedButton = value;
                // Setting an empty string schedules no reset, so clearing by hand starts no timer.
                if (clickedButton != string.Empty)
                    DOVirtual.DelayedCall(5f, resetValue);
            }
        }

        private void resetValue()
        {
            clickedButton = string.Empty;
        }
    }
}
