/*
 * Binding converter that turns any value into text with Convert.ToString and then applies the
 * casing chosen in Casing. Conversion back to the source is declined.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace SoldeVik.TelroDor.UI.View.Converters
{
    public class ObjectToStringConverter : IValueConverter
    {
        #region Public Properties

        public StringCasing Casing { get; set; }

        #endregion Public Properties
        #region Public Methods

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Convert.ToString gives an empty string for null, so the casing calls below always
            // get a string.
            string text = System.Convert.ToString(value);

            switch (Casing)
            {
                case StringCasing.Lower:
                    // ToLower and ToUpper use the current thread culture, while the title-case
                    // branch uses the culture the binding passes in.
                    return text.ToLower();

                case StringCasing.Upper:
                    return text.ToUpper();

                case StringCasing.Capitilized:
                    // ToTitleCase leaves words that are all capitals as they are, so "NASA site"
                    // becomes "NASA Site".
                    return culture.TextInfo.ToTitleCase(text);

                default:
                    return text;
            }
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding.DoNothing tells WPF to leave the source property as it is.
            return Binding.DoNothing;
        }

        #endregion Public Methods
    }
}
