using System.Globalization;
using UnityEngine;

namespace DraviBex.Utils
{
    public static class ColorUnitls
    {
        /// <summary>
        /// Reads "RRGGBB" or "RRGGBBAA", with or without a leading '#'; false leaves color as it was.
        /// </summary>
        public static bool HexToColor(string hex, ref Color color)
        {
            hex = hex == null ? "" : hex.TrimStart('#');
            uint value;
            if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
            {
                return false;
            }
            if (hex.Length == 6)
            {
                value = (value << 8) | 0xFF;
            }
            color = new Color((value >> 24) / 255f, ((value >> 16) & 0xFF) / 255f, ((value >> 8) & 0xFF) / 255f, (value & 0xFF) / 255f);
            return true;
        }
    }
}
