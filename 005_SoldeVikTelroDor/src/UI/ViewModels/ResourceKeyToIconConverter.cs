/*
 * A one-way WPF value converter that treats a string value as a key and looks it up in a
 * ResourceDictionary loaded from the Source URI. Setting Source loads the dictionary at once.
 * Convert returns the matching resource, and returns its input unchanged when no dictionary has
 * been loaded or the value is not a string.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class ResourceKeyToIconConverter : IValueConverter
    {
        #region Source
        private string _source;
        public string Source
        {
            get { return _source; }
            // Each assignment reloads the dictionary; if loading throws, Resources keeps whatever
            // it held before, which may be null.
            set { _source = value; InitializeDict(); }
        }

        private void InitializeDict()
        {
            try
            {
                var dict = new ResourceDictionary();
                // The string may be a relative or an absolute URI; an invalid URI or a failed load
                // throws here, before Resources is replaced.
                dict.Source = new Uri(Source, UriKind.RelativeOrAbsolute);
                Resources = dict;
            }
            catch (Exception E)
            {
                // Failures are only written to the console, so the converter keeps working with
                // the previous dictionary or with none.
                Console.WriteLine(E);
            }
        }
        #endregion

        #region Resources
        private ResourceDictionary _resources;
        private ResourceDictionary Resources
        {
            get { return _resources; }
            set { _resources = value; }
        }
        #endregion

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (Resources == null)
                return value;
            var key = value as string;
            if (key == null)
                return value;
            // ResourceDictionary returns null for a key it does not contain, so an unknown key
            // yields null rather than the original value.
            return Resources[key];
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only source-to-target conversion is supported; any binding that writes back throws.
            throw new NotSupportedException();
        }
    }
}
