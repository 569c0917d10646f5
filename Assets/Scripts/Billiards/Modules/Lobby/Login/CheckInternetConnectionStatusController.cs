/*
 * Watches the internet flag in ConnectToInternetModel. When the flag is false at start, on change
 * or on a login status, it opens a modal dialog with a retry button and probes the server with a
 * web request. A successful probe sets the flag back to true, forgets the button and closes the
 * top window. A failed probe re-enables the button and schedules another probe 5 s later, until
 * one succeeds or the component is destroyed. Coroutine and the DOTween calls targeted at this
 * hold the in-flight work, and Clean cancels both before each new probe and on destroy.
 */
using System.Collections;
using Assets.Scripts.ActionPool.Analytics.Helper;
using Assets.Scripts.Billiards.App;
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
using Assets.Scripts.Billiards.App.Services.LoginService;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Billiards.Modules.Lobby.Login
{
    public class CheckInternetConnectionStatusController : StrangeBehaviour
    {
        /// <summary>
        /// Interactable of the retry button in the open dialog. It is null when no dialog is shown,
        /// which CheckConnection uses to avoid opening a second dialog.
        /// </summary>
        private IInteractable TryAgainButton;

        [Inject]
        public ConnectToInternetModel ConnectToInternetModel { get; set; }
        [Inject]
        public ModalWindowConstructor ModalWindowConstructor { get; set; }
        [Inject]
        public CloseTopWindowSignal CloseWindowSignal { get; set; }
        [Inject]
        public LoginStatusSignal LoginStatusSignal { get; set; }

        /// <summary>
        /// The running probe coroutine, or null once Connecting has finished.
        /// </summary>
        private Coroutine Coroutine;

        protected override void Start()
        {
            base.Start();
            ConnectToInternetModel.CanConnectToInternet.ValueChanged += CheckConnection;
            LoginStatusSignal.AddListener(LoginCheckConnection);
            // Checks once at start, since the flag may already be false.
            CheckConnection();
        }

        protected override void OnDestroy()
        {
            if (LoginStatusSignal != null)
                LoginStatusSignal.RemoveListener(LoginCheckConnection);
            if(ConnectToInternetModel != null) 
                ConnectToInternetModel.CanConnectToInternet.ValueChanged -= CheckConnection;

            // Stops a running probe and any pending retry, so neither calls back after
            // destruction.
            Clean();
            base.OnDestroy();
        }

        /// <summary>
        /// The status value is ignored; every login status triggers the same check.
        /// </summary>
        private void LoginCheckConnection(LoginStatuses obj)
        {
            CheckConnection();
        }

        private void CheckConnection()
        {
            // While the model reports a connection, nothing happens and no probe starts.
            if (!ConnectToInternetModel.CanConnectToInternet.Value)
            {
                // The cast to UnityEngine.Object makes the null test use Unity's equality, so a
                // destroyed button also counts as missing and the dialog is shown again.
                if (TryAgainButton as Object == null)
                    ShowInformation();

                // A probe starts even when the dialog was already open; TryConnect's Clean
                // restarts the retry cycle.
                TryConnect();
            }
        }

        private void ShowInformation()
        {
            // The click callback is empty: retries come from TryConnect's 5 s timer, and the
            // button only shows through Interactable whether a probe is running.
            var tryAgainButton = ButtonFactory.GetButtonWithText(ModalButtonOption.BLUE, "IDS_LOADING_RETRY", () =>
            {
            },
            AdditionalButtonOption.DISABLE_CLOSE_ON_CLICK);

            TryAgainButton = tryAgainButton.GetComponent<IInteractable>();

            var bodyElem = new TitleTextDialogWindowElement(GetStatus);
            var answerBtnElem = new AnswerButtonsDialogWindowElement(tryAgainButton);
            ModalWindowConstructor.CreateModalWindow(Window.MODAL, bodyElem, null, answerBtnElem);
        }

        /// <summary>
        /// Chooses the message key from the device's reachability: no network at all versus a
        /// network whose connection failed.
        /// </summary>
        private string GetStatus
        {
            get
            {
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    return "IDS_NETWORK_IS_NEEDED";
                }
                return "IDS_ERROR_LOST_CONNECTION";
            }
        }

        private void Clean()
        {
            this.DOKill();
            if (Coroutine != null)
                StopCoroutine(Coroutine);
        }

        private void TryConnect()
        {
            // Cancelling first keeps at most one probe and one retry timer alive.
            Clean();

            TryAgainButton.Interactable = false;

            Coroutine = StartCoroutine(Connecting(() =>
            {
                // Setting the flag, when it changes, re-enters CheckConnection through
                // ValueChanged, which then does nothing because the flag is true.
                ConnectToInternetModel.CanConnectToInternet.Value = true;
                TryAgainButton = null;
                // CloseTopWindowSignal closes the topmost window, which here is taken to be the
                // dialog from ShowInformation.
                CloseWindowSignal.Dispatch();
            },
            () =>
            {
                TryAgainButton.Interactable = true;
                // Targeting this lets Clean cancel the retry. For example, staying offline keeps
                // cycling: a probe fails, the button is re-enabled, and 5 s later the next probe
                // starts.
                DOVirtual.DelayedCall(5, () => TryConnect()).SetTarget(this);
            }));
        }

        /// <summary>
        /// On a Canceled status, runs one probe. If it succeeds nothing happens; only if it fails
        /// is the dialog shown and the retry cycle started.
        /// </summary>
        private void CheckConnection(LoginStatuses status, string provider)
        {
            if (status == LoginStatuses.Canceled)
            {
                Clean();
                Coroutine = StartCoroutine(Connecting(() => { }, () =>
                {
                    ShowInformation();

                    TryConnect(); ;
                }));
            }

        }

        private IEnumerator Connecting(System.Action Connect, System.Action NotConnct)
        {
            // The WWW request is a GET on the provider URL plus the mobileVersion data feed query;
            // yielding it waits until the response or error arrives.
            WWW url = new WWW(WebAddress.UrlWithProvider() + "?r=datafeed/mobileVersion");
            yield return url;

            // An empty error counts as connected, whatever the response body.
            if (string.IsNullOrEmpty(url.error))
                Connect.Invoke();
            else
                NotConnct.Invoke();
            Coroutine = null;
        }
    }
}
