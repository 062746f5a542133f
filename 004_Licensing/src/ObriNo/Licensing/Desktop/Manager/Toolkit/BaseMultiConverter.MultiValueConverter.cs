/*
 * The IMultiValueConverter side: casts each input and the parameter, then calls the typed Convert.
 */
namespace ObriNo.Licensing.Desktop.Manager.Toolkit
{
    using System;
    using System.Globalization;
    using System.Linq;

    public abstract partial class BaseMultiConverter<TInput, TOutput, TParam>
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return this.Convert(values.Cast<TInput>().ToArray(), (TParam)parameter);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
