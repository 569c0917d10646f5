namespace Assets.Scripts.Billiards.Modules.Notifications
{
    /// <summary>
    /// A notification that waits in the lobby notification queue.
    /// </summary>
    public interface INotification
    {
    }
}
