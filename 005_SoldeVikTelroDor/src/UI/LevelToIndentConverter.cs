/*
 * Turns an integer nesting level into a left margin of 19 units per level for WPF bindings, e.g.
 * level 3 gives Thickness(57,0,0,0); converting back is not supported.
 */
using System.Windows;
using System.Windows.Data;

namespace SoldeVik.TelroDor.UI
{
    public class LevelToIndentConverter : IValueConverter
    {
        private const double kIndentSize = 19.0;

        #region IValueConverter Members

        public object Convert(object o, System.Type type, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed int; any other type makes the unboxing cast throw.
            return new Thickness(((int) o) * kIndentSize, 0, 0, 0);
        }

        public object ConvertBack(object o, System.Type type, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }

        #endregion IValueConverter Members
    }
}
