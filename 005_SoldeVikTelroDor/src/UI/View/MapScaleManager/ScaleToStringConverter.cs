/*
 * A one-way binding converter that turns a numeric scale value into display text through
 * MapScaleManagerTool.ScaleToString.
 */
using System.Globalization;
using System.Windows.Data;

using SoldeVik.TelroDor.Tools.ScaleManager;

namespace SoldeVik.TelroDor.UI.View.MapScaleManager
{
    public sealed class ScaleToStringConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                return MapScaleManagerTool.ScaleToString(System.Convert.ToDouble(value));
            }
            catch
            {
                // If the value cannot be turned into a double, or formatting fails,
                // Binding.DoNothing leaves the target's current value in place.
                return Binding.DoNothing;
            }
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
            => throw new System.NotSupportedException();
    }
}
