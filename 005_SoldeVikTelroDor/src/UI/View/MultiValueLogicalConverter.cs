/*
 * Folds the boolean inputs of a multi-binding with And, Xor or Or, picked by the binding
 * parameter, optionally negates the result, and maps it to the configurable TrueValue or
 * FalseValue objects.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace SoldeVik.TelroDor.UI.View;

public class MultiValueLogicalConverter : IMultiValueConverter
{
	public MultiValueLogicalConverter()
	{
		Opposite = false;
		TrueValue = true;
		FalseValue = false;
	}

	public bool Opposite { get; set; }
	public object TrueValue { get; set; }
	public object FalseValue { get; set; }

	public object Convert(object[] values, Type targetType,
		object parameter, CultureInfo culture)
	{
		if (values is null)
		{
			// A null input array counts as a false result, so setting Opposite turns it into
			// TrueValue.
			return Opposite ? TrueValue : FalseValue;
		}

		var result = false;
		switch ((LogicalOperationType)parameter)
		{
			case LogicalOperationType.And:
				// OfType drops non-bool entries, so they neither pass nor fail the fold, and an
				// unrecognised operation falls through to Or.
				result = values.OfType<bool>().Aggregate(true, (result, next) => result && next);
				break;
			case LogicalOperationType.Xor:
				result = values.OfType<bool>().Aggregate((result, next) => result ^ next);
				break;
			default:
			case LogicalOperationType.Or:
				result = values.OfType<bool>().Aggregate(false, (result, next) => result || next);
				break;
		}
		// if Opposite is set, then doing a logical NOT on the result
		if (Opposite)
		{
			result = !result;
		}

		return result ? TrueValue : FalseValue;
	}

	public object[] ConvertBack(object value, Type[] targetTypes,
		object parameter, CultureInfo culture) => null;
}
