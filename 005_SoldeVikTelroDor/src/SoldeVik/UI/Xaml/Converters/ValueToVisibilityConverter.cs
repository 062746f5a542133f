/*
 * Maps a bound value to Visibility by comparing its ToString text with the converter parameter,
 * ordinally and case-sensitively. For example, value 3 with parameter "3" gives VisibilityForTrue,
 * while a null value or "4" gives VisibilityForFalse.
 */
using System;
using System.Windows;

namespace SoldeVik.UI.Xaml.Converters
{
    public class ValueToVisibilityConverter : ValueConverterBase<object, Visibility>
    {
        /// <summary>
        /// These fields are nullable so that an unset property falls back to Visible for a match
        /// and Collapsed otherwise.
        /// </summary>
        private Visibility? _visibilityForTrue = null;
        private Visibility? _visibilityForFalse = null;

        protected override Visibility Convert(object value, string parameter)
        {
            if (value == null || !String.Equals(value.ToString(), parameter))
            { 
                return VisibilityForFalse; 
            }
            return VisibilityForTrue;
        }

        protected override object ConvertBack(Visibility value, string parameter)
        {
            throw new NotSupportedException();
        }

        public Visibility VisibilityForTrue
        {
            get
            {
                return _visibilityForTrue ?? Visibility.Visible;
            }
            set
            {
                _visibilityForTrue = value;
            }
        }

        public Visibility VisibilityForFalse
        {
            get
            {
                return _visibilityForFalse ?? Visibility.Collapsed;
            }
            set
            {
                _visibilityForFalse = value;
            }
        }
    }
}
