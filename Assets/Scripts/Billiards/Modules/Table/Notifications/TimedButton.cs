/*
 * Counts down from fullTime each frame and shows the remaining whole seconds after the IDS text.
 * It sends the linked answer once, when the count reaches zero.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using Assets.Scripts.Billiards.App.TextFormaters;

namespace Assets.Scripts.Billiards.Modules.Table.Notifications
{
    public class TimedButton : StrangeBehaviour
    {
        [SerializeField]
        private VocabularyTextSetter text;

        [SerializeField]
        private SendAnswerComponent answer;

        [SerializeField]
        private string IDS;

        [SerializeField]
        private float fullTime;

        private float remainingTime;

        protected override void Start()
        {
            base.Start();
            remainingTime = fullTime;
        }

        public void Update()
        {
            remainingTime -= Time.deltaTime;
            // The value is clamped at zero so the Approximately check is met. Example: with 0.02
            // left and a 0.03-second frame, the label shows (0), the answer is sent and the
            // component disables itself.
            remainingTime = Mathf.Max(remainingTime, 0);
            text.Set(IDS, new AppendTextFormater(string.Empty, " ({0})", Mathf.Floor(remainingTime)));

            if (Mathf.Approximately(remainingTime, 0))
            {
                enabled = false;
                answer.SendAnswer();
            }
        }
    }
}
