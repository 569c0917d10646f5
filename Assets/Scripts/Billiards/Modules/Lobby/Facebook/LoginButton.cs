/*
 * Base behaviour for a login button that is never interactable while the internet is unreachable
 * and that dims itself while a login runs or has succeeded. Start wires it to the connectivity
 * flag, the SGS disconnect signal and the two login flags of LoginModel, and OnDestroy unhooks
 * them. A click dispatches the signal a subclass supplies and then marks login as in progress. A
 * gamestate-service disconnect clears both flags, which restores full opacity when they change.
 * IsActive publishes the same not-logged-in-and-not-busy state for other code.
 */
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.Services.LoginService;
using Assets.Scripts.Common.Helpers;
using Gamedesire.SGS.Events;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby.Facebook
{
    public abstract class LoginButton : StrangeBehaviour, IButtonActive
    {
        private Button button;
        /// <summary>
        /// Starts true; only updateDisabledStatus changes it, setting it false while logged in or
        /// during login.
        /// </summary>
        private NotifiableValue<bool> isActive = new NotifiableValue<bool>(true);

        [Inject]
        public LoginModel LoginModel { get; set; }
        [Inject]
        public SGSDisonnectedSignal SGSDisonnectedSignal { get; set; }
        [Inject]
        public Modules.Lobby.Models.ConnectToInternetModel ConnectToInternetModel { get; set; }

        protected override void Start()
        {
            base.Start();
            // Every handler subscribed below uses button, so it is fetched before any
            // subscription.
            button = GetComponent<Button>();

            // The initial interactivity follows connectivity alone; the login flags are not
            // consulted until one of them changes, and the initial colour is left as set up on the
            // prefab.
            button.interactable = ConnectToInternetModel.CanConnectToInternet.Value;
            ConnectToInternetModel.CanConnectToInternet.ValueChanged += OnChangeCanConnectToInternet;
            SGSDisonnectedSignal.AddListener(OnSGSDisonnectedSignal);
            LoginModel.IsLoggedIn.ValueChanged += OnLoggedInChanged;
            LoginModel.IsDurringLogin.ValueChanged += OnDuringLoginChanged;
        }

        protected override void OnDestroy()
        {
            // Each injected dependency is checked before unsubscribing, so teardown tolerates one
            // that is missing.
            if (ConnectToInternetModel != null)
                ConnectToInternetModel.CanConnectToInternet.ValueChanged -= OnChangeCanConnectToInternet;
            if (SGSDisonnectedSignal != null)
                SGSDisonnectedSignal.RemoveListener(OnSGSDisonnectedSignal);
            if (LoginModel != null)
            {
                LoginModel.IsLoggedIn.ValueChanged -= OnLoggedInChanged;
                LoginModel.IsDurringLogin.ValueChanged -= OnDuringLoginChanged;
            }
            base.OnDestroy();
        }

        private void OnChangeCanConnectToInternet()
        {
            // Regaining connectivity re-enables the button only if no login is running and the
            // user is not logged in; losing connectivity always disables it.
            if (ConnectToInternetModel.CanConnectToInternet.Value)
            {

                if (!LoginModel.IsDurringLogin.Value && !LoginModel.IsLoggedIn)
                {
                    button.interactable = true;
                }

            }
            else
            {
                button.interactable = false;
            }
        }

        private void OnDuringLoginChanged()
        {
            updateDisabledStatus();
        }

        private void OnLoggedInChanged()
        {
            updateDisabledStatus();
        }

        private void updateDisabledStatus()
        {
            // For example, IsLoggedIn false and IsDurringLogin true give isActive false and alpha
            // 0.5; both false give true and alpha 1.
            var isActive = !(LoginModel.IsLoggedIn.Value || LoginModel.IsDurringLogin.Value);
            this.isActive.Value = isActive;
            // Only the image alpha changes here; button.interactable is left to the connectivity
            // handler, so a dimmed button can still be clicked.
            button.image.color = new Color(1, 1, 1, isActive ? 1f : 0.5f);
        }

        /// <summary>
        /// This method is public so it can be registered as the SGSDisonnectedSignal listener.
        /// Clearing the flags reaches updateDisabledStatus through the handlers subscribed in Start
        /// when the values change.
        /// </summary>
        public void OnSGSDisonnectedSignal(SgsService sgs, ConnectionStatusArgs args)
        {
            // Only a disconnect from the gamestate service resets the login flags; other
            // services are ignored.
            if (sgs.Identity == SgsService.SgsIdentities.GamestateService)
            {
                LoginModel.IsDurringLogin.Value = false;
                LoginModel.IsLoggedIn.Value = false;
            }
        }

        public void OnClick()
        {
            // The subclass's signal is dispatched first; only after that is login marked as in
            // progress, which dims the button.
            loginRequestedSignal.Dispatch();
            LoginModel.IsDurringLogin.Value = true;
        }

        /// <summary>
        /// Each concrete button returns the signal that OnClick dispatches.
        /// </summary>
        protected abstract Signal loginRequestedSignal { get; }

        /// <summary>
        /// Returns the same NotifiableValue instance that updateDisabledStatus writes, so
        /// subscribers see each change.
        /// </summary>
        public NotifiableValue<bool> IsActive
        {
            get { return isActive; }
        }
    }

   
}
