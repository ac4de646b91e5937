using System;
using System.Globalization;
using System.Windows.Data;

namespace torneTec.SystemDesk.Components.DiagramManager.Converters
{
	/// <summary>
	/// Shows the plain text of a rich text (RTF) value, as the diagram text and the free text notice keep their text.
	/// </summary>
	[ValueConversion(typeof (string), typeof (string))]
	public class RtfTextConverter : IValueConverter
	{
		/// <summary>
		/// Converts the RTF text to its plain text.
		/// </summary>
		/// <param name="value">The RTF text.</param>
		/// <param name="targetType">The type of the binding target property.</param>
		/// <param name="parameter">The converter parameter to use.</param>
		/// <param name="culture">The culture to use in the converter.</param>
		/// <returns>The plain text.</returns>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Null and non-string values are parsed as an empty string, so RichTextEditApi never
			// receives null.
			return new RichTextEditApi(value as string ?? string.Empty).Text;
		}

		/// <summary>
		/// Not supported: the text is edited in the text editor dialog.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// One-way only: a two-way binding with this converter throws on write-back.
			throw new NotSupportedException();
		}
	}
}
