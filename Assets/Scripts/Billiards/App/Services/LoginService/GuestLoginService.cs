/*
 * Logs the player in as a guest by updating the login model and telling the auto-login model to
 * use the guest provider. Logout only clears the logged-in flag.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.App.Services.LoginService
{
    public class GuestLoginService : ILoginService
    {
	    [Inject]
	    public LoginModel LoginModel{ get; set; }

		[Inject]
		public AutoLoginModel AutoLoginModel { get; set; }

        public void Login()
        {
			// LoginType is set before IsLoggedIn, so code observing the login flag already sees
			// GUEST.
			LoginModel.LoginType.Value = LoginTypes.GUEST;
		    LoginModel.IsLoggedIn.Value = true;
			AutoLoginModel.LoginTo(LoginProviders.GUEST);
        }

	    public LoginProviders LoginProvider { get { return LoginProviders.GUEST; } }

	    public void Logout()
        {
			LoginModel.IsLoggedIn.Value = false;
        }
    }
}
