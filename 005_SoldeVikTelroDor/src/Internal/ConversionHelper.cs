using System;
using System.ComponentModel;
using System.Globalization;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Converts a command's parameter to the type its action takes.
/// </summary>
internal static class ConversionHelper
{
    public static T ConvertTo<T>(object value, CultureInfo culture)
    {
        if (value is T typed)
        {
            return typed;
        }
        if (value == null)
        {
            return default;
        }
        Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
        TypeConverter converter = TypeDescriptor.GetConverter(type);
        if (converter.CanConvertFrom(value.GetType()))
        {
            return (T)converter.ConvertFrom(null, culture ?? CultureInfo.InvariantCulture, value);
        }
        return (T)Convert.ChangeType(value, type, culture ?? CultureInfo.InvariantCulture);
    }
}
