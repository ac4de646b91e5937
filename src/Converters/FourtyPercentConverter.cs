using System;
using System.Globalization;
using System.Windows.Data;

namespace torneTec.SystemDesk.Components.DiagramManager.Converters
{
	/// <summary>
	/// Scales a double to 40 percent and back. ConvertBack divides by the same factor, so a round
	/// trip returns the input: 200 gives 80, and 80 gives back 200.
	/// </summary>
	[ValueConversion(typeof (double), typeof (double))]
	public class FourtyPercentConverter : IValueConverter
	{
		/// <summary>
		/// Converts a value.
		/// </summary>
		/// <param name="value">The value produced by the binding source.</param>
		/// <param name="targetType">The type of the binding target property.</param>
		/// <param name="parameter">The converter parameter to use.</param>
		/// <param name="culture">The culture to use in the converter.</param>
		/// <returns>
		/// A converted value. If the method returns null, the valid null value is used.
		/// </returns>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The value must be a boxed double. An int or null makes the unboxing cast throw.
			return (double) value*0.4;
		}

		/// <summary>
		/// Converts a value.
		/// </summary>
		/// <param name="value">The value that is produced by the binding target.</param>
		/// <param name="targetType">The type to convert to.</param>
		/// <param name="parameter">The converter parameter to use.</param>
		/// <param name="culture">The culture to use in the converter.</param>
		/// <returns>
		/// A converted value. If the method returns null, the valid null value is used.
		/// </returns>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return (double) value/0.4;
		}
	}
}
