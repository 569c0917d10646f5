using System;

namespace Assets.Scripts.Billiards.Modules.DeviceNotifications.LocalNotifications
{
    public interface ILocalNotificationService
    {
        bool IsInitialized { get; }

        void Initialize();

        void ScheduleNotification( string notificationId, DateTime triggerTime, string titleIds, string textIds );

        /// <summary>
        /// The interval is whole seconds as an int; triggerTime sets the first firing.
        /// </summary>
        void ScheduleNotificationRepeating( string notificationId, DateTime triggerTime, int intervalInSeconds, string titleIds, string textIds );

        /// <summary>
        /// Unlike the repeating overload, this takes an id base and a fixed count of times.
        /// </summary>
        void ScheduleNotificationRepeatingNTimes( string notificationIdBase, DateTime triggerTime, int intervalInSeconds, int times, string titleIds, string textIds );

        void SendNotification( string notificationId, string titleIds, string textIds );

        void CancelAllNotifications();

        bool PushesEnabled { get; set; }
    }
}
