/*
 * Holds login state as notifiable values (logged-in flag, in-progress flag and login type), plus
 * the active login service and a callback slot. LoginTypesExtensions maps LoginTypes to display
 * text and to LoginProviders, throwing NotImplementedException for any value it does not list.
 */
using UnityEngine;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.Services.GlobalService;
using Gamedesire.SGS;
using Assets.Scripts.Billiards.App.Services.TableService;
using Assets.Scripts.Billiards.App.Services.PlayerService;
using Assets.Scripts.Billiards.App.Services.LoginService;
using Gamedesire.SGS.Applogic;
using Gamedesire.SGS.Applogic.MessageArgs.LogMessageArgs;
using Assets.Scripts.Billiards.App.Store.LocalStore;
using Assets.Scripts.Billiards.App.Services.NotificationService;
using Assets.Scripts.Billiards.Modules.Gameplay.Controllers;
using strange.extensions.command.impl;
using System;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using UnityEngine.Events;

namespace Assets.Scripts.Billiards.App.Models
{
    public class LoginModel
    {
        /// <summary>
        /// Plain delegate field, null until assigned; invoking it unset throws
        /// NullReferenceException.
        /// </summary>
        public UnityAction OnPlayerGamestateRetrievedHandler;
        public ILoginService AuthenticationProvider { get; set; }
        public NotifiableValue<bool> IsLoggedIn { get; set; }
        public NotifiableValue<bool> IsDurringLogin { get; set; }
        public NotifiableValue<LoginTypes> LoginType { get; set; }

        /// <summary>
        /// Starts logged out, not logging in and with LoginType NONE. AuthenticationProvider and
        /// the handler stay null until assigned.
        /// </summary>
        public LoginModel()
        {
            IsLoggedIn = new NotifiableValue<bool>(false);
            IsDurringLogin = new NotifiableValue<bool>(false);
            LoginType = new NotifiableValue<LoginTypes>(LoginTypes.NONE);
        }
    }

    public static class LoginTypesExtensions
    {
        /// <summary>
        /// FAKE, GUEST and NONE map to text, and any other value throws.
        /// </summary>
        public static string ToPrettyString(this LoginTypes loginType)
        {
            switch (loginType)
            {
                case LoginTypes.FAKE:
                    return "Fake";
                case LoginTypes.GUEST:
                    return "Guest";
                case LoginTypes.NONE:
                    return "Unknown";
                default:
                    throw new NotImplementedException("LoginTypesExtensions:ToPreatyString");
            }
        }

        /// <summary>
        /// Only FAKE and GUEST have providers. NONE falls to the default branch and throws, so
        /// check the login type before converting.
        /// </summary>
        public static LoginProviders ToLoginProvider(this LoginTypes loginType)
        {
            switch (loginType)
            {
                case LoginTypes.FAKE:
                    return LoginProviders.FAKE;
                case LoginTypes.GUEST:
                    return LoginProviders.GUEST;
                default:
                    throw new NotImplementedException("LoginTypesExtensions:ToPreatyString");
            }
        }
    }
}
