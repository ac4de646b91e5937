/*
 * String helpers for text search and rich-text conversion. `Contains` adds optional
 * case-insensitivity and regex matching. The two `ConvertToRtf` overloads load text and font
 * settings into a `RichTextEditApi` and return its `RtfText`.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General
{
    internal static class StringExtensionMethods
    {
        /// <summary>
        /// A null `value` returns false before any pattern work. The regex path builds a new
        /// compiled `Regex` on every call. Any exception there, such as an invalid or null pattern,
        /// returns false. In the plain path a null `containsValue` is not caught and throws.
        /// </summary>
        public static bool Contains(this string value, string containsValue, bool caseSensitive, bool useRegularExpressions)
        {
            if (value == null)
            {
                return false;
            }

            if (useRegularExpressions)
            {
                try
                {
                    if (caseSensitive)
                    {
                        Regex regex = new Regex(containsValue, RegexOptions.Compiled);
                        return regex.IsMatch(value);
                    }
                    else
                    {
                        Regex regex = new Regex(containsValue, RegexOptions.IgnoreCase | RegexOptions.Compiled);
                        return regex.IsMatch(value);
                    }
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                if (!caseSensitive)
                {
                    // Both sides are upper-cased with the invariant culture, so the comparison
                    // does not depend on the current UI culture.
                    return value.ToUpperInvariant().Contains(containsValue.ToUpperInvariant());
                }
                else
                {
                    return value.Contains(containsValue);
                }
            }
        }


        /// <summary>
        /// Default overload: 12-point "Microsoft Sans Serif".
        /// </summary>
        public static string ConvertToRtf(this string input)
        {
            var richTextEditApi = new RichTextEditApi(string.Empty)
                {
                    Text = input,
                    FontFamily = "Microsoft Sans Serif",
                    FontSize = 12.0
                };

            return richTextEditApi.RtfText;
        }
        
        
        /// <summary>
        /// `fontSize` is narrowed to float for the editor's `FontSize`.
        /// </summary>
        public static string ConvertToRtf(this string input, double fontSize, string fontFamily)
        {
            var richTextEditApi = new RichTextEditApi(string.Empty)
                {
                    Text = input,
                    FontFamily = fontFamily,
                    FontSize = (float)fontSize
                };

            return richTextEditApi.RtfText;
        }
    }
}
