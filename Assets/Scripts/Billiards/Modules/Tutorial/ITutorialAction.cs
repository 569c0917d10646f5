using System;
namespace Assets.Scripts.Billiards.Modules.Tutorial
{
    public interface ITutorialAction
    {
        /// <summary>
        /// Callbacks are settable Actions, not events, so assigning replaces any earlier handler.
        /// </summary>
        Action<ITutorialAction> Failed { get; set; }
        Action<ITutorialAction> Finished { get; set; }

        void Perform();
    }
}
