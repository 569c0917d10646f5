/*
 * A StrangeIoC command whose login statuses, analytics events and analytics service are injected
 * before Execute runs. Execute takes no arguments, so those properties are its only inputs.
 */
using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.App.Analytics.Handler;
using Assets.Scripts.ActionPool.Analytics.Helper;
using Assets.Scripts.Billiards.App.Analytics.Service;

namespace Assets.Scripts.Billiards.App.Analytics.Commands
{
    public class LoginCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public LoginStatuses LoginStatuses { get; set; }
        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }
        [Inject]
        public AnalyticsService AnalyticsService { get; set; }

        public override void Execute()
        {
        }
    }
}
