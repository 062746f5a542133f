/*
 * Two converters test a bound value's type against a Type passed as the converter parameter and
 * return a bool, which is flipped when Invert is set. TypeEqualityConverter requires the exact
 * runtime type. TypeIsConverter also accepts derived types and implemented interfaces. A parameter
 * that is not a Type yields false in either mode, and both converters work one way only.
 */
using System;
using System.Windows.Data;

namespace SoldeVik.UI.Xaml.Converters
{
    public class TypeEqualityConverter : System.Windows.Data.IValueConverter
    {
        private bool _invert = false;

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var p = parameter as Type;
            if (p == null)
            {
                return false;
            }
            if (_invert == true)
                return value.GetType() != p;

            return value.GetType() == p;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public bool Invert { get => _invert; set => _invert = value; }
    }

    public class TypeIsConverter : System.Windows.Data.IValueConverter
    {
        private bool _invert = false;

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var p = parameter as Type;
            // Returns false before Invert is consulted, so an inverted converter still yields
            // false here.
            if (p == null) 
            { 
                return false; 
            }
            // A null value is not an instance of any type, so inverted mode returns true for it.
            if (_invert == true)
                return !p.IsInstanceOfType(value);

            return p.IsInstanceOfType(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public bool Invert { get => _invert; set => _invert = value; }
    }
}
