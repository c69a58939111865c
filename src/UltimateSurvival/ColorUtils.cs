/*
 * Converts between Unity colors and six-digit hex strings; alpha is dropped when encoding and set
 * to fully opaque when decoding.
 */
using System.Globalization;
using UnityEngine;

namespace UltimateSurvival
{
    public static class ColorUtils
    {
        public static string ColorToHex(Color32 color)
        {
            return "#" + color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
        }

        public static Color32 HexToColor(string hex)
        {
            // Reads three two-digit pairs from the very start, so the input must not begin with
            // '#'.
            byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
            byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
            byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
            return new Color32(r, g, b, 255);
        }
    }
}
