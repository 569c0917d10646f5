/*
 * An analytics command that receives a MatchingProgress value, the analytics event and service
 * objects, and a coroutine runner through property injection. StrangeIoC fills these [Inject]
 * properties before it calls Execute.
 */
using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.App.Analytics.Handler;
using Assets.Scripts.ActionPool.Analytics.Helper;
using Assets.Scripts.Billiards.App.Analytics.Service;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.App.Analytics.Commands
{
    /// <summary>
    /// Receives a MatchingProgress value and a coroutine runner through injection.
    /// </summary>
    public class MatchingProgressCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public MatchingProgress MatchingProgress { get; set; }
        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }
        [Inject]
        public AnalyticsService AnalyticsService { get; set; }
        /// <summary>
        /// Injected through its interface, so any bound ICoroutineRunner implementation can be
        /// supplied.
        /// </summary>
        [Inject]
        public ICoroutineRunner RoutineRunner { get; set; }

        public override void Execute()
        {
        }
    }
}
