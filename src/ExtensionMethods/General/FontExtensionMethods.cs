/*
 * Measures the rendered size of a string with a given typeface and size, using WPF
 * `FormattedText`. It passes a scale read from the main window's device transform so the
 * measurement matches that display.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General
{
    internal static class FontExtensionMethods
    {
        public static Size MeasureTextSize(this string text, FontFamily fontFamily, FontStyle fontStyle, FontWeight fontWeight, FontStretch fontStretch, double fontSize)
        {
            // The application's main window is the only visual consulted, so the factor reflects
            // that window's display.
            var source = PresentationSource.FromVisual(Application.Current.MainWindow);

            // The factor stays 1.0 when there is no presentation source or transform, for example
            // before the window is shown.
            var dpiFactor = 1.0;

            if (source != null && source.CompositionTarget?.TransformFromDevice != null)
            {
                // `M11` is the horizontal scale from device pixels to device-independent units; at
                // 96 DPI it is 1.0. It is passed as the pixels-per-DIP argument below.
                dpiFactor = source.CompositionTarget.TransformFromDevice.M11;
            }

            var formattedText = new FormattedText(
                text,
                CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                new Typeface(fontFamily, fontStyle, fontWeight, fontStretch),
                fontSize,
                Brushes.Black,
                dpiFactor);

            return new Size(formattedText.Width, formattedText.Height);
        }
    }
}
