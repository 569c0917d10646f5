using System;
namespace Assets.Scripts.Billiards.Modules.Tutorial
{
    public interface ITutorialStep
    {
        /// <summary>
        /// Settable Action, so assigning replaces earlier handlers; only completion is reported,
        /// not failure.
        /// </summary>
        Action<ITutorialStep> Finished { get; set; }

        void Start();
        void Stop();
        void Reset();
    }
}
