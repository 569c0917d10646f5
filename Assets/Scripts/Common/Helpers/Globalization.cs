using System.Globalization;

namespace Assets.Scripts.Common.Helpers
{
    public static class Globalization
    {
        /// <summary>
        /// The device's locale as language_COUNTRY, e.g. "pl_PL"; "en_US" when the device names none.
        /// </summary>
        public static string GetLocale()
        {
            var name = CultureInfo.CurrentCulture.Name;
            return string.IsNullOrEmpty(name) ? "en_US" : name.Replace('-', '_');
        }
    }
}
