using System;
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Services.LoginService;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Models
{
    /// <summary>
    /// The guest account of this device, kept in PlayerPrefs: the native plugin's guest id if it has one, else a new one.
    /// </summary>
    public class GuestModeModel
    {
        private const string GuestIdKey = "GuestID";
        private const string RequestTokenSalt = "REQUEST_TOKEN_SALT_PLACEHOLDER";

        public string GuestID
        {
            get
            {
                if (!PlayerPrefs.HasKey(GuestIdKey))
                {
                    var nativeId = GetNatvieGuestID.GetGuestID();
                    PlayerPrefs.SetString(GuestIdKey, string.IsNullOrEmpty(nativeId) ? Guid.NewGuid().ToString("N") : nativeId);
                }
                return PlayerPrefs.GetString(GuestIdKey);
            }
        }

        public string GetRequestToken()
        {
            return MD5.Md5Sum(GuestID + RequestTokenSalt);
        }

        /// <summary>
        /// Forgets the guest, so the next guest login makes a new one.
        /// </summary>
        public void RemoveGuest()
        {
            PlayerPrefs.DeleteKey(GuestIdKey);
            GetNatvieGuestID.DeleteNativeGuest();
        }
    }
}
