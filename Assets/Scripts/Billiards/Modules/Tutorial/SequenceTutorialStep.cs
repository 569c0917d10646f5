/*
 * Drives one tutorial step through its actions, handing each action its Finished and Failed
 * callbacks before performing it. The index current tells which action may still advance or retry
 * the step, and -1 means that none may.
 */
using System;

namespace Assets.Scripts.Billiards.Modules.Tutorial
{
    /// <summary>
    /// Performs its actions one after another and finishes after the last. A failed action is
    /// performed again; every MaximumFailedAttemtps failures in a row the failing signal is sent.
    /// </summary>
    public class SequenceTutorialStep : ITutorialStep
    {
        public static int MaximumFailedAttemtps = 3;

        [Inject]
        public TutorialFailingSignal TutorialFailingSignal { get; set; }

        public Action<ITutorialStep> Finished { get; set; }

        private readonly ITutorialAction[] actions;
        private int current = -1;
        private int failedAttempts;

        public SequenceTutorialStep(params ITutorialAction[] actions)
        {
            this.actions = actions;
        }

        public void Start()
        {
            failedAttempts = 0;
            // An empty action list finishes at once, because Perform(0) meets index ==
            // actions.Length.
            Perform(0);
        }

        /// <summary>
        /// Later callbacks of the running action are ignored.
        /// </summary>
        public void Stop()
        {
            current = -1;
        }

        public void Reset()
        {
            Stop();
            Start();
        }

        private void Perform(int index)
        {
            current = index;
            if (index == actions.Length)
            {
                // Cleared before Finished, so a later callback cannot pass IsCurrent, which would
                // otherwise index actions at actions.Length.
                current = -1;
                Finished(this);
                return;
            }

            var action = actions[index];
            action.Finished = OnActionFinished;
            action.Failed = OnActionFailed;
            action.Perform();
        }

        private bool IsCurrent(ITutorialAction action)
        {
            return current >= 0 && actions[current] == action;
        }

        private void OnActionFinished(ITutorialAction action)
        {
            if (IsCurrent(action))
            {
                failedAttempts = 0;
                Perform(current + 1);
            }
        }

        private void OnActionFailed(ITutorialAction action)
        {
            if (!IsCurrent(action))
            {
                return;
            }

            // With the limit at 3, every failure re-performs the action. The third failure also
            // dispatches the failing signal and resets the count, so the next signal comes after
            // the sixth failure in a row.
            if (++failedAttempts >= MaximumFailedAttemtps)
            {
                failedAttempts = 0;
                TutorialFailingSignal.Dispatch();
            }
            action.Perform();
        }
    }
}
