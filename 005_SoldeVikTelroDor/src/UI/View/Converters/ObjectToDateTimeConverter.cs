/*
 * Binding converter that passes any bound value to ObjectConverter.ToDateTime; converting back
 * hands the target value to the source unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace SoldeVik.TelroDor.UI.View.Converters
{
    [ValueConversion(typeof(object), typeof(DateTime?))]
    public sealed class ObjectToDateTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ObjectConverter.ToDateTime(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // There is no reverse conversion, so whatever the target holds goes back as is.
            return value;
        }
    }
}
