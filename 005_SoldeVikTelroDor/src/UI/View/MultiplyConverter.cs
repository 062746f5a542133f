/*
 * Returns the product of every double input of a multi-binding, starting from 1, so no doubles
 * yields 1; other values are skipped, and converting back is unsupported.
 */
using System.Globalization;
using System.Windows.Data;

namespace SoldeVik.TelroDor.UI.View;

public class MultiplyConverter : IMultiValueConverter
{
	public object Convert(object[] values, System.Type targetType, object parameter, CultureInfo culture)
	{
		var result = 1d;
		for (var i = 0; i < values.Length; i++)
		{
			if (values[i] is not double)
			{
				continue;
			}
			result *= (double)values[i];
		}
		return result;
	}

	public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, CultureInfo culture)
	{
		throw new System.NotSupportedException();
	}
}
