/*
 * Converts a bound range domain limit to double or DateTime, chosen by the binding's target type
 * and using the binding culture. Null stays null, and any other target type or a failed conversion
 * returns the value unchanged, while ConvertBack passes values through untouched.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace SoldeVik.TelroDor.UI.View
{
    [ValueConversion(typeof(object), typeof(double?))]
    public class RangeDomainMaxMinValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;

            try
            {
                if (targetType == typeof(double) || targetType == typeof(double?))
                {
                    var convertedValue = System.Convert.ChangeType(value, typeof(double), culture);
                    // For a double? target, the unboxed value is boxed again as a plain double, so
                    // "12.5" under a dot-decimal culture yields 12.5 either way.
                    return (targetType == typeof(double)) ? convertedValue : (double?)convertedValue;
                }
                else if (targetType == typeof(DateTime) || targetType == typeof(DateTime?))
                {
                    var convertedValue = System.Convert.ChangeType(value, typeof(DateTime), culture);
                    return (targetType == typeof(DateTime)) ? convertedValue : (DateTime?)convertedValue;
                }
            }
            catch { }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
