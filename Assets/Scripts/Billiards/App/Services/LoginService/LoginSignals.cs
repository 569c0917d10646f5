/*
 * Declares the login-related StrangeIoC signals and the immutable payload passed on a successful
 * login. The parameterless signals carry no data, while LoginStatusSignal carries a LoginStatuses
 * value and ParseFriendsDataSignal carries a JSON object.
 */
using Assets.Scripts.ActionPool.Analytics.Helper;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.Services.LoginService
{
	public class SgsLoginViaGuestRequestedSignal : Signal{}

	public class SgsLoginViaNewGuestRequestedSignal : Signal{}

	public class FakeSgsLoginRequestedSignal : Signal{}

	public class StartLogingSignal : Signal{}

	public class LoginSuccededData
	{
		public readonly string UserId;

		public readonly string AccessToken;

		public LoginSuccededData(string UserId, string AccessToken)
		{
			this.UserId = UserId;
			this.AccessToken = AccessToken;
		}
	}

	public class LoginStatusSignal : Signal<LoginStatuses>{}

	public class ParseFriendsDataSignal : Signal<JSON>{}
}
