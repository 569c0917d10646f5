/*
 * Holds an observable flag for whether an internet connection is possible, starting as true.
 */
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Lobby.Models
{
    public class ConnectToInternetModel
    {
        public NotifiableValue<bool> CanConnectToInternet = new NotifiableValue<bool>(true);
    }
}
