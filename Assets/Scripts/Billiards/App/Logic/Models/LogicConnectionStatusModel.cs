/*
 * Tracks one SimpleConnectionStatuses value for each of three services (player, table and
 * tournament), plus a notification flag. IsReconnecting combines the three statuses, and Clear
 * resets them.
 */
using Gamedesire.SGS.Applogic;

namespace Assets.Scripts.Billiards.App.Logic.Models
{
    public class LogicConnectionStatusModel
    {
        public SimpleConnectionStatuses PlayerServiceConnectionStatus;
        public SimpleConnectionStatuses TableServiceConnectionStatus;
        public SimpleConnectionStatuses TournamentServiceConnectionStatus;
        public bool ReconnectionNotificationActive;

        /// <summary>
        /// True when at least one of the three statuses is RECONNECTING. Any other mix gives false,
        /// including all DISCONNECTED after Clear.
        /// </summary>
        public bool IsReconnecting
        {
            get
            {
                return PlayerServiceConnectionStatus == SimpleConnectionStatuses.RECONNECTING
                    || TableServiceConnectionStatus == SimpleConnectionStatuses.RECONNECTING
                    || TournamentServiceConnectionStatus == SimpleConnectionStatuses.RECONNECTING;
            }
        }

        /// <summary>
        /// Resets the three statuses to DISCONNECTED but leaves ReconnectionNotificationActive as
        /// it was, so that flag has to be reset separately.
        /// </summary>
        public void Clear()
        {
            PlayerServiceConnectionStatus = SimpleConnectionStatuses.DISCONNECTED;
            TableServiceConnectionStatus = SimpleConnectionStatuses.DISCONNECTED;
            TournamentServiceConnectionStatus = SimpleConnectionStatuses.DISCONNECTED;
        }
    }
}
