using System;
using System.Globalization;
using System.Windows.Data;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.View
{
    /// <summary>An enum value to its display name (the field's DisplayName attribute, else its name); used to group lists by an enum property.</summary>
    public class EnumToNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not Enum e)
                return value;
            return e.GetType().GetField(e.ToString())?.GetDisplayName() ?? e.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;
    }
}
