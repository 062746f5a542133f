/*
 * Reports emptiness as a bool for a binding: a collection gives true when its Count is zero, and
 * any other value gives true only when it is null; converting back is unsupported.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SoldeVik.TelroDor.UI.View;

public class EmptyCollectionToBooleanConverter : IValueConverter
{
	public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		if (value is ICollection values)
		{
			return values.Count == 0;
		}
		else
		{
			return value is null;
		}
	}

	public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
		throw new NotSupportedException();
}
