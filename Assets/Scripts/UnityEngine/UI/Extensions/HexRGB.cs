using System.Globalization;

namespace UnityEngine.UI.Extensions
{
    public static class HexRGB
    {
        /// <summary>
        /// Reads "RRGGBB" or "RRGGBBAA" (alpha defaults to opaque), e.g. "7DFF00FF".
        /// </summary>
        public static Color HexToColor(string hex)
        {
            byte a = hex.Length >= 8 ? Channel(hex, 6) : (byte)255;
            return new Color32(Channel(hex, 0), Channel(hex, 2), Channel(hex, 4), a);
        }

        private static byte Channel(string hex, int start)
        {
            return byte.Parse(hex.Substring(start, 2), NumberStyles.HexNumber);
        }
    }
}
