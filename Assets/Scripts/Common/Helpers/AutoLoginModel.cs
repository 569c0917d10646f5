/*
 * Keeps one PlayerPrefs int flag per LoginProviders value, keyed by the enum name, where 1 means
 * logged in with that provider. The first construction on a device sets GUEST to 1. LoginTo clears
 * every flag before setting its own, so after it only that provider is flagged.
 */
using System;
using LoginService = Assets.Scripts.Billiards.App.Services.LoginService;
using UnityEngine;

namespace Assets.Scripts.Common.Helpers
{
    public class AutoLoginModel
    {
        public AutoLoginModel()
        {
            // Only when the key was never written, so a 0 stored by Logout is not overwritten by a
            // later construction.
            if (!PlayerPrefs.HasKey(LoginService.LoginProviders.GUEST.ToString()))
                PlayerPrefs.SetInt(LoginService.LoginProviders.GUEST.ToString(), 1);
        }

        public void LoginTo(LoginService.LoginProviders provider)
        {
            Logout();
           PlayerPrefs.SetInt(provider.ToString(), 1);
        }

        public bool IsLoggedTo(LoginService.LoginProviders provider)
        {
            // A missing key reads as 0, so a provider that was never set counts as logged out.
            return PlayerPrefs.GetInt(provider.ToString()) == 1;
        }

        public bool IsLogged()
        {
            foreach (var lp in Enum.GetValues(typeof (LoginService.LoginProviders)))
            {
                if (PlayerPrefs.GetInt(lp.ToString()) == 1) return true;
            }
            return false;
        }

        public void Logout()
        {
            foreach (var lp in Enum.GetValues(typeof(LoginService.LoginProviders)))
            {
                PlayerPrefs.SetInt(lp.ToString(), 0);
            }
        }
    }
}
