/*
 * Builds web address strings from a fixed prefix. Url returns the prefix with no trailing slash.
 * UrlWithProvider appends "/android-" plus a provider segment and a closing slash. LinkToApp
 * returns a separate fixed address that is not built from the prefix.
 */
using Assets.Scripts.Billiards.App.Models;

namespace Assets.Scripts.Common.Helpers {
    public class WebAddress {
        
        private static string Prefix {
            get {
                return "https://www.game-portal.example/mobile";
            }
        }
        
        private static string Platform {
            get {
                return "android";
            }
        }

        /// <summary>
        /// Ignores its argument and returns "guest" for every provider, so both UrlWithProvider
        /// overloads produce the same string.
        /// </summary>
        private static string ParseProvider(LoginTypes provider)
        {
            return "guest";
        }

        public static string Url {
            get {
                return Prefix;
            }
        }

        public static string UrlWithProvider(LoginTypes provider)
        {
            return Prefix + "/" + Platform + "-" + ParseProvider(provider) + "/";
        }

        public static string UrlWithProvider()
        {
            return Prefix + "/" + Platform + "-" + ParseProvider(LoginTypes.NONE) + "/";
        }

        public static string LinkToApp() {
            return "http://www.pool-app.example/";
        }
    }
}
