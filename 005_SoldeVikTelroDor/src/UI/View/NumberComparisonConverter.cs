using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SoldeVik.TelroDor.UI.View;

public class NumberComparisonConverter : IValueConverter
{
	// Public Constructors (1) 

	public NumberComparisonConverter()
	{
		TrueValue = true;
		FalseValue = false;
		CompareType = NumberRelationType.Equal;
	}

	// Public Properties (3) 

	public NumberRelationType CompareType { get; set; }

	public object FalseValue { get; set; }

	public object TrueValue { get; set; }

	// Public Methods (2) 
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		var currentValue = System.Convert.ToDouble(value, culture);
		var relativeCompareType = CompareType;
		var comparingValue = System.Convert.ToDouble(parameter, culture);

		switch (relativeCompareType)
		{
			case NumberRelationType.Greater:
				{
					// Each relation tests its failing condition first; for example, Greater with
					// value 5 and parameter 5 meets 5 <= 5 and returns FalseValue.
					if (currentValue <= comparingValue)
					{
						return FalseValue;
					}
					return TrueValue;
				}

			case NumberRelationType.GreaterOrEqual:
				{
					if (currentValue < comparingValue)
					{
						return FalseValue;
					}
					return TrueValue;
				}

			case NumberRelationType.Less:
				{
					if (currentValue >= comparingValue)
					{
						return FalseValue;
					}
					return TrueValue;
				}

			case NumberRelationType.LessOrEqual:
				{
					if (currentValue > comparingValue)
					{
						return FalseValue;
					}
					return TrueValue;
				}

			case NumberRelationType.NotEqual:
				{
					// double.Equals is an exact comparison, so 0.1 + 0.2 and 0.3 count as unequal;
					// unknown CompareType values fall through to Equal.
					if (currentValue.Equals(comparingValue))
					{
						return FalseValue;
					}
					return TrueValue;
				}

			default:
			case NumberRelationType.Equal:
				{
					if (!currentValue.Equals(comparingValue))
					{
						return FalseValue;
					}
					return TrueValue;
				}
		}
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
		null;
}
