/*
 * Converts a bound value to a double using the binding culture. It returns null for null and the
 * original value when conversion fails, and it passes values back unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace SoldeVik.TelroDor.UI.View.Converters
{
    [ValueConversion(typeof(object), typeof(double?))]
    public class ObjectToDoubleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            try
            {
                // The culture matters for strings: "1,5" under a comma-decimal culture becomes
                // 1.5.
                var result = System.Convert.ChangeType(value, typeof(double), culture);
                return targetType == typeof(double) ? result : (double?)result;
            }
            catch
            {
            }

            // On failure, for example the string "abc", the input object is returned instead of an
            // exception reaching the binding.
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
