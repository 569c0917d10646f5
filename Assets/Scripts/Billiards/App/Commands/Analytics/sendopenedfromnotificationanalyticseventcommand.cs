/*
 * A StrangeIoC command that is given the analytics service and events plus a NotificationData
 * instance, all injected before Execute runs. Execute takes no arguments beyond these.
 */
using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.App.Analytics.Service;
using Assets.Scripts.Billiards.Modules.DeviceNotifications;

namespace Assets.Scripts.Billiards.App.Commands.Analytics
{
    public class SendOpenedFromNotificationAnalyticsEventCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public AnalyticsService AnalyticsService { get; set; }

        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }

        [Inject]
        public NotificationData NotificationData { get; set; }

        public override void Execute()
        {
        }
    }
}
