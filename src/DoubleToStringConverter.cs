/*
 * Formats a bound double as number text with group separators, and parses text back to a double.
 */
using System;
using System.Globalization;
using System.Windows.Data;

internal class DoubleToStringConverter : IValueConverter
{
	public object Convert(object value,
	                      Type targetType,
	                      object parameter,
	                      CultureInfo culture)
	{
		var dbl = (double) value;

		// With no provider, the current culture applies; for example, 1234.5 becomes "1,234.50"
		// under en-US.
		var readableValue = string.Format("{0:n}",
		                                  dbl);

		return readableValue;
	}

	public object ConvertBack(object value,
	                          Type targetType,
	                          object parameter,
	                          CultureInfo culture)
	{
		// Parses with the current culture; the culture argument is not used.
		return System.Convert.ToDouble(value.ToString());
	}
}
