/*
 * Returns true when the bound collection holds an element equal to the binding parameter under
 * object.Equals, and true for any non-collection value, null included; converting back is
 * unsupported.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows.Data;

namespace SoldeVik.TelroDor.UI.View;

public class ObjectInCollectionConverter : IValueConverter
{
	public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		if (value is ICollection values)
		{
			foreach (var item in values)
			{
				if (Equals(parameter, item))
				{
					return true;
				}
			}
			return false;
		}
		else
		{
			return true;
		}
	}

	public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
		throw new NotSupportedException();
}
