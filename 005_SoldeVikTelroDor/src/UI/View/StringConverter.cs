/*
 * Turns a string into one of two configurable results: StringConverter gives TrueValue for text
 * with a non-whitespace character and FalseValue otherwise, with Opposite swapping the two.
 * NonEmptyStringToVisibilityConverter presets those results to Visible and Collapsed.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SoldeVik.TelroDor.UI.View;

[ValueConversion(typeof(string), typeof(Visibility))]
public sealed class NonEmptyStringToVisibilityConverter : StringConverter
{
    public NonEmptyStringToVisibilityConverter()
    {
        Opposite = false;
        TrueValue = Visibility.Visible;
        FalseValue = Visibility.Collapsed;
    }
}

public class StringConverter : IValueConverter
{
	private bool _opposite;
	private object _trueValue;
	private object _falseValue;

	public StringConverter()
	{
        Opposite = false;
        TrueValue = true;
        FalseValue = false;
    }

    public bool Opposite
	{
		get => _opposite;
		set => _opposite = value;
	}

	public object TrueValue
	{
		get => _trueValue;
		set => _trueValue = value;
	}

	public object FalseValue
	{
		get => _falseValue;
		set => _falseValue = value;
	}

	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		// A non-string value counts as empty, because the as cast gives null.
		var isEmpty = string.IsNullOrWhiteSpace(value as string);
		// This is an exclusive or of emptiness and Opposite: with Opposite set, a blank string
		// gives TrueValue.
		if ((!isEmpty && !Opposite) || (isEmpty && Opposite))
		{
			return TrueValue;
		}
		return FalseValue;
	}

	public object ConvertBack(object value, Type targetType,
		object parameter, CultureInfo culture) =>
		throw new NotSupportedException();
}
