/*
 * Forwards a lobby click to ShowConvertGuestWindowSignal through the public LobbyClick method, and
 * keeps no state of its own.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;


namespace Assets.Scripts.Billiards.Modules.Lobby.Controllers
{
    public class ShowConvertWindowController : StrangeBehaviour
    {
        [Inject]
        public ShowConvertGuestWindowSignal ShowConvertGuestWindowSignal { get; set; }

        #region Lobby

        public void LobbyClick()
        {
            ShowConvertGuestWindowSignal.Dispatch();
        }
        #endregion
    }
}
