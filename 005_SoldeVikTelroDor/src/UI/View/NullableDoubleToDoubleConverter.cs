/*
 * Maps a bound double? to a plain double for the target, turning null or any non-double value into
 * 0; ConvertBack casts the value to double unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace SoldeVik.TelroDor.UI.View;

[ValueConversion(typeof(double?), typeof(double))]
public class NullableDoubleToDoubleConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		var result = value as double?;
		return result is not null ? result.Value : 0d;
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		return (double)value;
	}
}
