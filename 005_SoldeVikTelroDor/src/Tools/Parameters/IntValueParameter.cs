/*
 * Holds a whole-number value for a tool parameter as a nullable double: anything assigned is
 * rounded to an int and mirrored into ValueAsText. SetAsText parses integer text into Value and
 * then always passes the text to the base class too.
 */
using System;
using ArcGIS.Core.Geometry;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Tools.Parameters
{
    public sealed class IntValueParameter : ToolParameter2, IRangeParameter, IParameter, IParameterEvents, IDisposable
    {
        public IntValueParameter(string toolName, string paramName, ParameterType paramType = ParameterType.Required,
                                 ParameterDirection paramDirection = ParameterDirection.Input) :
                                 base(toolName, paramName, paramType, paramDirection) { }

        #region Properties & Fields
        private double _minimum;
        public double Minimum
        {
            get { return _minimum; }
            set
            {
                // Sometimes ArcGIS Pro also updates these values. When this happens, the framework crashes.
                if (_minimum.Equals(value)) return;
                _minimum = value;
                NotifyPropChanged(nameof(Minimum));
            }
        }

        /// <summary>
        /// The default maximum is int.MaxValue, matching the int range that Value is rounded into.
        /// </summary>
        private double _maximum = int.MaxValue;
        public double Maximum
        {
            get { return _maximum; }
            set
            {
                if (_maximum.Equals(value)) return;
                _maximum = value;
                NotifyPropChanged(nameof(Maximum));
            }
        }

        private double _interval = 1;
        public double Interval
        {
            get { return _interval; }
            set
            {
                // Sometimes ArcGIS Pro also updates these values. When this happens, the framework crashes.
                if (_interval.Equals(value)) return;
                _interval = value;
                NotifyPropChanged(nameof(Interval));
            }
        }

        private string _format;
        public string NumericFormat
        {
            get { return _format; }
            set
            {
                if (_format == value)
                    return;
                _format = value;
                NotifyPropChanged(nameof(NumericFormat), nameof(ValueAsText), nameof(DisplayValue));
            }
        }

        private double? _value;
        public new double? Value
        {
            get { return _value; }
            set
            {
                // The comparison uses the unrounded input, so assigning 2.4 over a stored 2 still
                // stores 2 and raises a notification.
                if (Equals(_value, value)) return;
                // Convert.ToInt32 rounds halves to even, e.g. 2.5 becomes 2 and 3.5 becomes 4, and
                // it throws OverflowException outside the int range. Minimum and Maximum are not
                // enforced here.
                _value = value.HasValue ? Convert.ToInt32(value.Value) : (double?)null;
                ValueAsText = _value?.ToString();
                NotifyPropChanged(nameof(Value));
            }
        }
        #endregion

        public override Task SetAsText(string text)
        {
            // Text that is not an integer, such as "2.5", leaves Value unchanged; base.SetAsText
            // runs in either case.
            if (int.TryParse(text, out int val)) Value = val;

            return base.SetAsText(text);
        }
    }
}
