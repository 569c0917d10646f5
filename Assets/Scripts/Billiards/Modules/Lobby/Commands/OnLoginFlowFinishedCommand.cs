/*
 * Runs once the login flow completes: it sends login analytics, then moves the app FSM to the
 * lobby if the tutorial is finished, or into the tutorial if not. A UseCount of exactly 1 counts
 * as first use. It adds an AppsFlyer registration event and sets the first-login flag on the login
 * event.
 */
using System.Collections.Generic;

using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;

using Assets.Scripts.ActionPool.Analytics;
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Services.LoginService;

using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Lobby.Commands
{
	public class OnLoginFlowFinishedCommand : Command
	{
		[Inject]
		public AppTutorialModel AppTutorialModel { get; set; }

		[Inject]
		public AppStateModel AppStateModel { get; set; }

		[Inject]
		public PlayerGamestateModel PlayerGamestateModel { get; set; }

		[Inject]
		public LoginModel LoginModel { get; set; }

		[Inject]
		public AppsFlyerService AppsFlyerService { get; set; }
		
		[Inject]
		public AnalyticsEvents AnalyticsEvents { get; set; }

		public override void Execute()
		{
			if (PlayerGamestateModel.PlayerGameplayModel.UseCount == 1)
			{
				SendAppsFlyerRegistrationEvent();
			}

			SendLogInStatusEvent();

			// Analytics events go out before the transition to the tutorial or the lobby.
			AppStateModel.FSM.ChangeState(AppTutorialModel.TutorialFinished ? AppTransitions.GO_TO_LOBBY : AppTransitions.START_TUTORIAL);
		}

		private void SendLogInStatusEvent()
		{
			var loginProvider = LoginTypesExtensions.ToPrettyString(LoginModel.LoginType.Value);
			bool firstLogin = PlayerGamestateModel.PlayerGameplayModel.UseCount == 1;
			AnalyticsEvents.SendLogInEvent(loginProvider, firstLogin);
		}

		private void SendAppsFlyerRegistrationEvent()
		{
			var eventValue = new Dictionary<string, string>();

			// The registration method comes from the authentication provider, not from the
			// LoginType used by the login event; e.g. GUEST is sent as NOT_LOGGED.
			var loginProvider = this.GetAppsFlyerRegistrationProvider(LoginModel.AuthenticationProvider.LoginProvider);
			eventValue.Add("af_registration_method", loginProvider);

			AppsFlyerService.TrackEvent("af_complete_registration", eventValue);
		}

		private string GetAppsFlyerRegistrationProvider(LoginProviders loginProvider)
		{
			switch (loginProvider)
			{
				case LoginProviders.FAKE:
					return "FAKE";
				case LoginProviders.FACEBOOK:
					return "FB";
				case LoginProviders.GOOGLE:
					return "GOOGLE";
				case LoginProviders.GUEST:
					return "NOT_LOGGED";
				default:
					// Any provider without a case is reported with an empty registration method.
					return string.Empty;
			}
		}
	}
}
