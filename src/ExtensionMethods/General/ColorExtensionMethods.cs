/*
 * String and color conversions for colors written as `#AARRGGBB`. `FromHex` skips the first
 * character and reads four two-digit hex pairs as alpha, red, green and blue. `CanParseFromHex`
 * reports whether that parse succeeds, and `ToHex` goes the other way through the color's own
 * string form.
 */
using System;
using System.Globalization;
using System.Windows.Media;

namespace torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General
{
    internal static class ColorExtensionMethods
    {
        /// <summary>
        /// Needs at least nine characters: shorter input makes `Substring` throw, and anything
        /// after the ninth character is ignored. The leading character is not checked, so
        /// "X80FF0000" also parses.
        /// </summary>
        public static Color FromHex(this string hexString)
        {
            var a = byte.Parse(hexString.Substring(1, 2), NumberStyles.HexNumber);
            var r = byte.Parse(hexString.Substring(3, 2), NumberStyles.HexNumber);
            var g = byte.Parse(hexString.Substring(5, 2), NumberStyles.HexNumber);
            var b = byte.Parse(hexString.Substring(7, 2), NumberStyles.HexNumber);

            return Color.FromArgb(a, r, g, b);
        }


        /// <summary>
        /// Any exception from `FromHex`, including a null string or a non-hex pair, is reported as
        /// false rather than rethrown.
        /// </summary>
        public static bool CanParseFromHex(this string hexString)
        {
            try
            {
                FromHex(hexString);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// WPF's `Color.ToString` yields the `#AARRGGBB` form that `FromHex` reads back.
        /// </summary>
        public static string ToHex(this Color color)
        {
            return color.ToString();
        }
    }
}
