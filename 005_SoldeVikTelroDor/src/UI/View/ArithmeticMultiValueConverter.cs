/*
 * Folds every bound value, followed by the converter parameter when one is given, into one double.
 * It goes left to right, using the operation named in ArithmeticOperator, which defaults to "add".
 * A NaN or infinite result is turned into 0, so layout properties never receive such a value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace SoldeVik.TelroDor.UI.View
{
    [ValueConversion(typeof(double), typeof(double))]
    sealed class ArithmeticMultiValueConverter : IMultiValueConverter
    {
        public ArithmeticMultiValueConverter()
        {
            ArithmeticOperator = "add";
        }

        public string ArithmeticOperator { get; set; }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var op = ArithmeticOperator.ToLower();
            // NaN marks that no value has been read yet. The first value seeds the result, and
            // each later value is combined into it.
            double retval = double.NaN;

            try
            {
                IEnumerable<object> vals = values;
                if (parameter != null)
                    vals = vals.Append(parameter);

                foreach (var v in vals)
                {
                    var val = System.Convert.ToDouble(v, culture);
                    if (double.IsNaN(retval))
                        retval = val;
                    else
                    {
                        // Example with "div": values 10 and 4 plus parameter 2 give 10 / 4 = 2.5,
                        // then 2.5 / 2 = 1.25. An unknown operator leaves the first value
                        // unchanged. A value that fails to convert ends the loop and keeps the
                        // partial result.
                        switch (op)
                        {
                            case "add":
                                retval += val;
                                break;
                            case "mult":
                                retval *= val;
                                break;
                            case "div":
                                retval /= val;
                                break;
                        }
                    }
                }
            }
            catch
            {
            }

            // When used with Margin, make sure the returned double value is not NaN or infinite.
            return !double.IsNaN(retval) && !double.IsInfinity(retval) ? retval : 0;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
