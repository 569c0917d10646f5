/*
 * Drives SGS login. Execute records the subclass's login service in LoginModel and calls its
 * Login, which sends an HTTP request for player data and waits on it in a coroutine. A maintenance
 * reply shows a window and then returns to login. Otherwise the reply holds connection parameters,
 * which are parsed, stored in the connection model and used to connect the SGS message handler.
 * The login also stores a callback in LoginModel that raises LoginFlowFinished when the first
 * gamestate arrives. The guest subclasses post a guest id and token, and the logout command ends
 * the session and resets the session bindings.
 */
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Services.LoginService;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Billiards.Modules.Lobby;
using Assets.Scripts.Billiards.Modules.Shop.Services;
using System;
using System.Collections;
using Assets.Scripts.ActionPool.Analytics.Helper;
using Assets.Scripts.ActionPool.Collectible.Models;
using Assets.Scripts.Billiards.App.Analytics.Helpers;
using Assets.Scripts.Billiards.App.Analytics.Signals;
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Logic.Models;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using Gamedesire.SGS.Applogic;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Commands.LoginCommands
{
    public abstract class SgsLoginCommand : strange.extensions.command.impl.Command
    {
        [Inject] public PaymentService paymentService { get; set; }
        [Inject] public AppStateModel AppStateModel { get; set; }
        [Inject] public GamestateConnectionModel ConnectionModel { get; set; }
        [Inject] public IMessageHandler Sgs { get; set; }
        [Inject] public LoginFlowFinishedSignal LoginFlowFinished { get; set; }
        [Inject] public ICoroutineRunner RoutineRunner { get; set; }
        [Inject] public IPlayerService PlayerService { get; set; }
        [Inject] public PlayerGamestateModel PlayerGamestateModel { get; set; }
        [Inject] public ConfigModel ConfigModel { get; set; }
        [Inject] public ParseSocialFriendsSignal ParseSocialFriendsSignal { get; set; }
        [Inject] public AutoLoginModel AutoLoginModel { get; set; }
        [Inject] public Assets.Scripts.Billiards.Modules.Lobby.Models.ConnectToInternetModel ConnectToInternetModel { get; set; }
        [Inject] public LoginModel LoginModel { get; set; }
        [Inject] public ShowMaintenanceSignal ShowMaintenanceSignal { get; set; }
        [Inject] public WindowManager.CloseTopWindowSignal CloseTopWindowSignal { get; set; }

        [Inject] public AppsFlyerService AppsFlyerService { get; set; }
        
        [Inject] public ParseABTestSignal ParseABTestSignal { get; set; }

        /// <summary>
        /// Subclass hooks: the service recorded as the authentication provider, the login start, an
        /// optional POST form, player model updates from the reply, and the provider's base URL.
        /// </summary>
        protected abstract ILoginService LoginService { get; }

        protected abstract void Login();

        protected abstract WWWForm GetPOSTData();

        protected abstract void UpdatePlayerModel(int userId, JSON data);

        protected abstract void UpdateSocialInfoInLogic();

        protected abstract string GetProviderSpecificURL();

        protected SgsLoginCommand()
        {
        }

        public override void Execute()
        {
            LoginModel.AuthenticationProvider = LoginService;
            Login();
        }

        /// <summary>
        /// Path for providers that authenticate first. It stores the provider UID, passes it to
        /// AppsFlyer, then requests player data with the user id and access token in the query. A
        /// form is posted only when GetPOSTData returns one.
        /// </summary>
        protected void LoginWith(LoginSuccededData signalVO)
        {
            PlayerGamestateModel.PlayerSocialModel.UID = signalVO.UserId;

            AppsFlyerService.SetUserIDForAppsFlyer(signalVO.UserId);

            var url = CreateLoginURL(signalVO);
            // Logs only the provider's base URL, without the token-bearing query.
            Debug.Log("PlayerDataURL = " + GetProviderSpecificURL());
            var form = GetPOSTData();
            WWW www = form == null ? new WWW(url) : new WWW(url, form);
            Debug.Log("Login from web successful");
            RoutineRunner.StartCoroutine(GetPlayerInfoFrom(www));
        }

        private IEnumerator GetPlayerFriendsFrom(WWW www)
        {
            // Yielding a WWW suspends the coroutine until the request finishes. An empty error
            // means success, and the body is parsed and passed on as the friends list.
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                JSON jsonResult = new JSON(www.text);
                Debug.Log(jsonResult.Print());
                ParseSocialFriendsSignal.Dispatch(jsonResult);
            }
            else
            {
                Debug.LogWarning(www.error);
            }
        }

        private void BackToLogin()
        {
            // Clears both login flags and the auto-login, then moves the state machine through
            // LOGOUT. This runs after a failed request and after the maintenance window is
            // dismissed.
            LoginModel.IsDurringLogin.Value = false;
            LoginModel.IsLoggedIn.Value = false;
            AutoLoginModel.Logout();
            AppStateModel.FSM.ChangeState(AppTransitions.LOGOUT);
        }

        protected virtual String CreateLoginURL(LoginSuccededData signalVO)
        {
            // Example: provider URL U, user id 42 and token abc give
            // U?user_uid=42&access_token=abc.
            string url = GetProviderSpecificURL();
            var uid = "user_uid=" + signalVO.UserId;
            var acc = "access_token=" + signalVO.AccessToken;
            var data = url + "?" + uid + "&" + acc;
            return data;
        }
        
        protected IEnumerator GetPlayerInfoFrom(WWW www)
        {
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                JSON jsonResult = new JSON(www.text);
                Debug.Log("GetPlayerInfoFROM WWW");
                CheckIsMaintenanceOrConnect(jsonResult);
            }
            else
            {
                Debug.LogWarning(www.error);
                // A failed request is treated as no internet access before the app returns to
                // login.
                ConnectToInternetModel.CanConnectToInternet.Value = false;
                BackToLogin();
            }
        }

        protected void CheckIsMaintenanceOrConnect(JSON data)
        {
            // Only a type field equal to gamesdown counts as maintenance. The callback runs when
            // the maintenance window is dismissed; it closes the window and returns to login.
            if (data.HasField("type") && data["type"].str == "gamesdown")
            {
                ShowMaintenanceSignal.Dispatch(data, () =>
                {
                    CloseTopWindowSignal.Dispatch();
                    BackToLogin();
                });
            }
            else
            {
                ParseParametersAndToConnect(data);
            }
        }
        
        protected void ParseParametersAndToConnect(JSON data)
        {
            string host = data.GetField("host").str;
            string ports = data.GetField("port").str;
            // user_id may come as a string or a number. group_id must be a numeric string, because
            // int.Parse throws otherwise, and so does a non-numeric user_id string.
            int user_id = data.GetField("user_id").IsString ? int.Parse(data.GetField("user_id").str) : (int) data.GetField("user_id").n;
            string sid = data.GetField("sid").str;
            int group_id = int.Parse(data.GetField("group_id").str);
            
            // A numeric affiliate_id is formatted with F0, so 1234.0 becomes 1234 with no decimal
            // part.
            string affiliateId = data.GetField("affiliate_id").IsString ? data.GetField("affiliate_id").str : data.GetField("affiliate_id").n.ToString("F0");
                
            PlayerGamestateModel.PlayerGameplayModel.UseCount = (int) data.GetField("use_count").n;
            ConfigModel.AffiliateId = affiliateId;
            
            // The subclass updates the player model before the connection starts. An analytics
            // field, when present, is passed on as a string for A/B test parsing.
            UpdatePlayerModel(user_id, data);
            
            if(data.HasField("analytics"))
                ParseABTestSignal.Dispatch(data.GetField("analytics").str);

            Debug.Log("Connect to server: " + string.Format("{0} {1} {2} {3}", host, ports, user_id, group_id));
            ConnectToServer(host, ports, user_id, sid, group_id);
        }

        private void ConnectToServer(string host, string ports, int user_id, string sid, int group_id)
        {
            // Stored for FirstGamestateLoadedCommand, which calls it once when the first gamestate
            // arrives and then clears it.
            LoginModel.OnPlayerGamestateRetrievedHandler = OnPlayerGamestateRetrievedHandler;
            PlayerGamestateModel.PlayerSocialModel.ID = user_id;

            ConnectionModel.user_id = user_id;
            ConnectionModel.host = host;
            ConnectionModel.ports = ports;
            ConnectionModel.sid = sid;
            ConnectionModel.group_id = group_id;
            // Connects with the values just written to the connection model, so that model holds
            // the parameters of the current session.
            Sgs.Connect(ConnectionModel.host, ConnectionModel.ports, ConnectionModel.user_id, ConnectionModel.sid, ConnectionModel.group_id);
        }

        private void OnPlayerGamestateRetrievedHandler()
        {
            LoginFlowFinished.Dispatch();
        }
    }

    public class SgsLoginViaGuestCommand : SgsLoginCommand
    {
        [Inject] public GuestModeModel GuestModeModel { get; set; }
        [Inject] public GuestLoginService GuestLoginService { get; set; }
        [Inject] public LoginStatusSignal LoginStatusSignal { get; set; }

        protected override ILoginService LoginService
        {
            get { return GuestLoginService; }
        }

        protected override WWWForm GetPOSTData()
        {
            WWWForm form = new WWWForm();
            form.AddField("guest_id", GuestModeModel.GuestID);
            form.AddField("request_token", GuestModeModel.GetRequestToken());
            return form;
        }

        protected override void Login()
        {
            // Guest login does not use LoginWith or CreateLoginURL. The form with guest_id and
            // request_token goes straight to the guest URL, and the reply follows the same
            // GetPlayerInfoFrom path.
            LoginStatusSignal.Dispatch(LoginStatuses.Attempt);
            var url = WebAddress.UrlWithProvider(LoginTypes.GUEST);
            WWWForm form = GetPOSTData();
            WWW www = new WWW(url, form);

            GuestLoginService.Login();
            RoutineRunner.StartCoroutine(GetPlayerInfoFrom(www));
        }

        protected override string GetProviderSpecificURL()
        {
            return WebAddress.UrlWithProvider(LoginTypes.GUEST);
        }

        protected override void UpdatePlayerModel(int userId, JSON data)
        {
            // The UID comes from the stored guest id rather than from the reply. Country is read
            // with TryGetField.
            PlayerGamestateModel.PlayerSocialModel.UID = GuestModeModel.GuestID;
            PlayerGamestateModel.PlayerSocialModel.ID = userId;
            PlayerGamestateModel.PlayerSocialModel.Country = data.TryGetField("country");
        }

        protected override void UpdateSocialInfoInLogic()
        {
            var name = PlayerGamestateModel.PlayerSocialModel.Nickname;
            var country = PlayerGamestateModel.PlayerSocialModel.Country;
            var avatarUrl = PlayerGamestateModel.PlayerSocialModel.AvatarURL;
            var uid = PlayerGamestateModel.PlayerSocialModel.UID;
            // SetSocialInfo takes the avatar URL before the country, in a different order from the
            // reads above.
            PlayerService.SetSocialInfo(name, avatarUrl, country, uid);
        }
    }

    public class SgsLoginViaNewGuestCommand : SgsLoginViaGuestCommand
    {
        [Inject] public UsedCollectibles UsedCollectibles { get; set; }

        protected override void Login()
        {
            // Clears used collectibles and the stored guest before base.Login, so the POST form is
            // built from the guest model after the removal.
            UsedCollectibles.Clear();
            GuestModeModel.RemoveGuest();
            base.Login();
        }
    }

    public class SgsLogoutAndCleanupCommand : strange.extensions.command.impl.Command
    {
        [Inject] public IMessageHandler Sgs { get; set; }
        [Inject] public Signals.LoggedOutFromSgsSignal LoggedOutSignal { get; set; }
        [Inject] public RootContext Context { get; set; }
        [Inject] public AutoLoginModel AutoLoginModel { get; set; }
        [Inject] public LoginModel LoginModel { get; set; }
        [Inject] public CloseAllWindowsSignal CloseAllWindows { get; set; }
        [Inject] public Modules.Cup.CupService CupService { get; set; }
        [Inject] public LogicConnectionStatusModel ConnectionModel { get; set; }
        
        [Inject] public ICrossContextInjectionBinder Injector { get; set; }

        public override void Execute()
        {
            // Logs out of the provider only if a login set one. The cup service is disconnected
            // only while its status is neither Disconnecting nor Disconnected, so no disconnect is
            // requested for a link that is already closing or closed.
            if (LoginModel.AuthenticationProvider != null)
            {
                LoginModel.AuthenticationProvider.Logout();
            }
            bool tournamentConnected = ConnectionModel.TournamentServiceConnectionStatus != SimpleConnectionStatuses.Disconnecting && ConnectionModel.TournamentServiceConnectionStatus != SimpleConnectionStatuses.Disconnected;
            if (tournamentConnected)
            {
                CupService.Disconnect();
            }
            Sgs.Disconnect();
            LoggedOutSignal.Dispatch();
            CloseAllWindows.Dispatch();
            AutoLoginModel.Logout();
            // Session model bindings are reset after the logout signal and window closing, and the
            // login flags are cleared last.
            Context.ResetSessionModelsBindings(Injector);
            LoginModel.IsLoggedIn.Value = false;
            LoginModel.IsDurringLogin.Value = false;
        }
    }
}
