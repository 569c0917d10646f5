/*
 * Base class for buttons that link a guest account to a login provider, which each subclass picks
 * through loginService, loginEventService and loginType. A click shows a waiting window and starts
 * the provider login. On success, a coroutine posts the provider user id and access token,
 * together with the guest id, to the server's linkGuest endpoint. The JSON "converted" flag in the
 * reply decides whether the success or the failure signal fires. Failure, cancel and a finished
 * request each close the waiting window, detach the login listeners and enable the button again.
 */
using System.Collections;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Services.LoginService;
using Assets.Scripts.Billiards.App.Services.LoginService.Facebook;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby.Controllers
{
    public abstract class ConvertGuestController : StrangeBehaviour
    {
        [Inject]
        public ShowWaitingWindowSignal ShowWaitingWindowSignal { get; set; }

        [Inject]
        public CloseTopWindowSignal CloseTopWindowSignal { get; set; }

        [Inject]
        public ICoroutineRunner CoroutineRunner { get; set; }

        [Inject]
        public GuestModeModel GuestModeModel { get; set; }

        [Inject]
        public SucceedConvertGuestSignal ConversionSuccededSignal { get; set; }

        [Inject]
        public FailConvertGuestSignal ConversionFailedSignal { get; set; }

        /// <summary>
        /// Looked up in Awake on the same GameObject; a Button component must be present there, or
        /// AddListeners throws.
        /// </summary>
        Button Button;

        private Coroutine connectionCoroutine;

        protected override void Awake()
        {
            base.Awake();
            Button = GetComponent<Button>();
        }

        public void OnClick()
        {
            ShowWaitingWindowSignal.Dispatch("IDS_CONNECTING_TO_TABLE");

            // Removing the handlers first keeps each one subscribed only once, even when OnClick
            // runs again before an earlier attempt has finished.
            RemoveListeners();
            AddListeners();

            loginService.Login();
        }

        void AddListeners()
        {
            // The button stays disabled for as long as a login attempt is being listened to.
            Button.interactable = false;
            loginEventService.LoginSuccededSignal.AddListener(OnLoginSucceded);
            loginEventService.LoginFailedSignal.AddListener(OnLoginFailed);
            loginEventService.LoginCanceledSignal.AddListener(OnLoginCanceled);
        }

        void RemoveListeners()
        {
            Button.interactable = true;
            loginEventService.LoginSuccededSignal.RemoveListener(OnLoginSucceded);
            loginEventService.LoginFailedSignal.RemoveListener(OnLoginFailed);
            loginEventService.LoginCanceledSignal.RemoveListener(OnLoginCanceled);
        }

        void OnLoginSucceded(LoginSuccededData loginSuccededData)
        {
            WWWForm postData = PreparePostData(loginSuccededData);
            string url = WebAddress.UrlWithProvider(loginType) + "?r=user/linkGuest";
            var www = new WWW(url, postData);

            if (connectionCoroutine != null)
            {
                StopCoroutine(connectionCoroutine);
            }
            connectionCoroutine = CoroutineRunner.StartCoroutine(ConvertRequest(www));
        }

        void OnLoginFailed()
        {
            CloseTopWindowSignal.Dispatch();
            RemoveListeners();
        }

        void OnLoginCanceled()
        {
            // A cancelled login is handled exactly like a failed one.
            OnLoginFailed();
        }

        WWWForm PreparePostData(LoginSuccededData signalVO)
        {
            WWWForm result = new WWWForm();

            result.AddField("guest_id", GuestModeModel.GuestID);

            result.AddField("user_uid", signalVO.UserId);
            // The request token is the MD5 of the guest id, the user id and a fixed salt string,
            // joined in that order.
            string request_token = App.Helpers.MD5.Md5Sum(GuestModeModel.GuestID + signalVO.UserId + "REQUEST_TOKEN_SALT_PLACEHOLDER");
            result.AddField("request_token", request_token);

            result.AddField("access_token", signalVO.AccessToken);   

            return result;
        }

        IEnumerator ConvertRequest(WWW www)
        {
            yield return www;

            // The waiting window is closed as soon as the request finishes, whatever the outcome.
            CloseTopWindowSignal.Dispatch();
            if (string.IsNullOrEmpty(www.error))
            {
                try
                {
                    // Any exception while reading the reply lands in the catch, which only logs,
                    // so neither conversion signal fires in that case.
                    JSON json = new JSON(www.text);
                    bool convertSucceeded = json["converted"].b;
                    if (convertSucceeded)
                    {
                        ConversionSuccededSignal.Dispatch(loginType);
                    }
                    else
                    {
                        ConversionFailedSignal.Dispatch(loginType);
                    }
                }
                catch
                {
                    Debug.LogError("ConvertTo " + loginType + " Controller -> parse request -> " + www.text);
                }
            }
            else
            {
                Debug.LogError("ConvertTo " + loginType + " Controller -> null request -> " + www.text);
            }

            // Listeners are detached and the button is enabled again after every finished request,
            // including failed ones.
            RemoveListeners();
        }

        /// <summary>
        /// Subclasses supply the provider: the event source, the login call, and the type used in
        /// the URL and in the signals.
        /// </summary>
        protected abstract ILoginEventService loginEventService { get; }
        protected abstract ILoginService loginService { get; }
        protected abstract LoginTypes loginType { get; }
    }
}
