/*
 * Applies one arithmetic operation, chosen by the Operation property, between the bound value and
 * the binding parameter, and ConvertBack applies the inverse so a two-way binding round-trips.
 * Both directions widen the operands to double, compute, then convert the double to the requested
 * primitive target type.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SoldeVik.TelroDor.UI.View;

public class MathOperationConverter : IValueConverter
{
	public MathOperation Operation { get; set; }

	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		// Null or non-primitive values, parameters or target types give UnsetValue, so strings and
		// decimals are rejected instead of parsed.
		if (value is null || !value.GetType().IsPrimitive || parameter is null || !parameter.GetType().IsPrimitive || !targetType.IsPrimitive)
		{
			return DependencyProperty.UnsetValue;
		}

		var current = System.Convert.ToDouble(value, culture);
		var operation = Operation;
		var operand = System.Convert.ToDouble(parameter, culture);

		double result;
		switch (operation)
		{
			case MathOperation.Addition:
				result = current + operand;
				break;
			case MathOperation.Division:
				result = current / operand;
				break;
			case MathOperation.Multiplication:
				result = current * operand;
				break;
			case MathOperation.Subtraction:
				result = current - operand;
				break;
			default:
				return DependencyProperty.UnsetValue;
		}

		// ChangeType narrows the result again; for example, 7 divided by 2 with an int target
		// gives 3.5, which rounds to 4 instead of truncating to 3.
		return System.Convert.ChangeType(result, targetType, culture);
	}

	public object ConvertBack(
		object value,
		Type targetType,
		object parameter,
		CultureInfo culture)
	{
		if (value is null || !value.GetType().IsPrimitive || parameter is null || !parameter.GetType().IsPrimitive || !targetType.IsPrimitive)
		{
			return DependencyProperty.UnsetValue;
		}

		var current = System.Convert.ToDouble(value, culture);
		var operation = Operation;
		var operand = System.Convert.ToDouble(parameter, culture);

		double result;
		switch (operation)
		{
			// Each case undoes its Convert counterpart: with Addition and parameter 5, a target
			// value of 12 maps back to 7.
			case MathOperation.Addition:
				result = current - operand;
				break;
			case MathOperation.Division:
				result = current * operand;
				break;
			case MathOperation.Multiplication:
				result = current / operand;
				break;
			case MathOperation.Subtraction:
				result = current + operand;
				break;
			default:
				return DependencyProperty.UnsetValue;
		}

		return System.Convert.ChangeType(result, targetType, culture);
	}
}
