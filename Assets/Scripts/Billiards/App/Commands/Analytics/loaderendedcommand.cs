/*
 * Sends the preloader-end analytics event through AnalyticsEvents when executed.
 */
using Assets.Scripts.ActionPool.Analytics;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Commands.Analytics
{
    public class LoaderEndedCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }
        /// <summary>
        /// Fully qualified, so the property's type is the ActionPool analytics service.
        /// </summary>
        [Inject]
        public Assets.Scripts.ActionPool.Analytics.AnalyticsService AnalyticsService { get; set; }

        public override void Execute()
        {
            AnalyticsEvents.SendPreloaderEndEvent();
        }
    }
}
