/*
 * Adapts the untyped WPF IValueConverter calls to typed Convert and ConvertBack overrides, casting
 * the value and the parameter, which must be a string or null. A direction that a subclass does
 * not override throws NotSupportedException.
 */
using System;
using System.Windows.Data;

namespace SoldeVik.UI.Xaml.Converters
{
    public abstract class ValueConverterBase<TInput, TOutput> : IValueConverter
    {
        protected virtual TOutput Convert(TInput value, string parameter)
        {
            throw new NotSupportedException();
        }

        protected virtual TInput ConvertBack(TOutput value, string parameter)
        {
            throw new NotSupportedException();
        }

        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Convert((TInput)value, (string)parameter);
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only a target type exactly equal to TInput is accepted; a base type or a derived
            // type is refused.
            if (targetType != typeof(TInput))
            {
                throw new NotSupportedException();
            }
            return ConvertBack((TOutput)value, (string)parameter);
        }
    }
}
