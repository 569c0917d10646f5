using System.Globalization;

namespace Assets.Scripts.Common.Helpers
{
    public static class GamechipsHelpers
    {
        /// <summary>
        /// The amount with thousands separators, e.g. 1234567 gives "1,234,567".
        /// </summary>
        public static string NumberWithFormat(long value)
        {
            return value.ToString("#,0", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The amount in thousands (K), millions (M) or billions (B) with at most one decimal, e.g. 1250000000 gives "1.3B".
        /// </summary>
        public static string Shorthand(long value)
        {
            if (value >= 1000000000L)
                return Short(value / 1e9, "B");
            if (value >= 1000000L)
                return Short(value / 1e6, "M");
            if (value >= 1000L)
                return Short(value / 1e3, "K");
            return value.ToString(CultureInfo.InvariantCulture);
        }

        private static string Short(double value, string suffix)
        {
            return value.ToString("0.#", CultureInfo.InvariantCulture) + suffix;
        }
    }
}
