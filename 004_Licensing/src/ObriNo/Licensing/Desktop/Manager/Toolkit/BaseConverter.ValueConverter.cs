/*
 * The IValueConverter side of the converter bases: casts the input (and the parameter) to their
 * types and calls the typed Convert. Converting back is left to subclasses that can.
 */
namespace ObriNo.Licensing.Desktop.Manager.Toolkit
{
    using System;
    using System.Globalization;

    public abstract partial class BaseConverter<TInput, TOutput>
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return this.Convert((TInput)value);
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public abstract partial class BaseConverter<TInput, TOutput, TParam>
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            this.TargetType = targetType;
            return this.Convert((TInput)value, (TParam)parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
