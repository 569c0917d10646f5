/*
 * Signal carrying a NotificationTypes value, an integer and a boolean flag together.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using Notifications;
    using strange.extensions.signal.impl;

    public class NotificationSignal : Signal<NotificationTypes, int, bool>
    {

    }
}
