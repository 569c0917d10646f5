namespace Assets.Scripts.Billiards.Modules.DeviceNotifications
{
    /// <summary>
    /// The device notification the app was opened from.
    /// </summary>
    public class NotificationData
    {
    }
}
