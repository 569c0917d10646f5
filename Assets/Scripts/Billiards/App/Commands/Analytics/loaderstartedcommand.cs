/*
 * Sends the preloader-start analytics event through the injected AnalyticsEvents each time the
 * command executes.
 */
using Assets.Scripts.ActionPool.Analytics;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Commands.Analytics
{
    public class LoaderStartedCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }

        public override void Execute()
        {
            AnalyticsEvents.SendPreloaderStartEvent();
        }
    }
}
