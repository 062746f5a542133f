/*
 * Applies "add", "mult" or "div" between a bound number and the converter parameter. The operation
 * comes from ArithmeticOperator, which defaults to "add" and is matched without regard to case.
 * Conversion works one way only.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace SoldeVik.TelroDor.UI.View
{
    [ValueConversion(typeof(double), typeof(double))]
    sealed class ArithmeticConverter : IValueConverter
    {
        public ArithmeticConverter()
        {
            ArithmeticOperator = "add";
        }

        public string ArithmeticOperator { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double v1 = 0;

            try
            {
                double value1 = System.Convert.ToDouble(value, culture);
                // Example: a value of 10 and a parameter of 3 with "mult" give 30.
                double v2 = System.Convert.ToDouble(parameter, culture);
                // An unrecognised or null operator, or a value or parameter that cannot be
                // converted to double, reaches the fallback below. That fallback returns 0 because
                // v1 stays 0.
                var op = ArithmeticOperator?.ToLower();
                if (op == "add")
                    return value1 + v2;
                if (op == "mult")
                    return value1 * v2;
                if (op == "div")
                    return value1 / v2;
            }
            catch
            {
            }

            // When used with Margin, make sure the returned double value is not NaN or negative.
            return !double.IsNaN(v1) && !double.IsInfinity(v1) && v1 > 0 ? v1 : 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
