/*
 * After a successful guest conversion, removes the stored guest, dispatches a logout, and then
 * asks AutoLoginModel to log in with the provider mapped from the injected LoginTypes value.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Commands.GuestConvertToFb
{
    public class SucceedConvertGuestToFbCommand : Command
    {
        [Inject]
        public LogoutRequestedSignal LogoutRequestedSignal { get; set; }

        [Inject]
        public AutoLoginModel AutoLoginModel { get; set; }

        [Inject]
        public GuestModeModel GuestModeModel {get; set; }

        [Inject]
        public IPlayerService PlayerService { get; set; }

        [Inject]
        public LoginTypes LoginType { get; set; }

        public override void Execute()
        {
            // The guest is removed before the logout and re-login, so the guest is already gone by
            // the time the new login is requested.
            GuestModeModel.RemoveGuest();
            LogoutRequestedSignal.Dispatch();
            AutoLoginModel.LoginTo(LoginType.ToLoginProvider());
        }
    }
}
