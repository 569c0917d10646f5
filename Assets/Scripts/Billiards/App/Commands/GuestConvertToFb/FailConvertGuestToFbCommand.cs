/*
 * After a failed guest conversion, dispatches a logout and then asks AutoLoginModel to log in
 * again with the provider mapped from the injected LoginTypes value. Unlike the success path, it
 * does not remove the guest.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Commands.GuestConvertToFb
{
    public class FailConvertGuestToFbCommand : Command
    {
        [Inject]
        public LogoutRequestedSignal LogoutRequestedSignal { get; set; }

        [Inject]
        public AutoLoginModel AutoLoginModel { get; set; }

        [Inject]
        public IPlayerService PlayerService { get; set; }

        [Inject]
        public LoginTypes LoginType { get; set; }

        public override void Execute()
        {
            // The logout is dispatched before the new login is requested.
            LogoutRequestedSignal.Dispatch();
            AutoLoginModel.LoginTo(LoginType.ToLoginProvider());
        }
    }
}
