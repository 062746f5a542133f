/*
 * Holds a distance for a tool parameter as a nullable number plus a unit, and keeps both in step
 * with the text form the base class stores. Setting Length or SelectedUnits rewrites ValueAsText
 * as number, space, unit name. SetAsText reads that same shape back, so text and typed values
 * round-trip. ApplySpatialReference narrows the allowed units to fit a spatial reference and picks
 * a unit within them. Each setter returns early on an unchanged value and otherwise raises a
 * property-change notification.
 */
using System;
using System.Collections.Generic;
using ArcGIS.Core.Geometry;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;

namespace SoldeVik.TelroDor.Internal
{
    public sealed class LinearUnitParameter : ToolParameter2, IRangeParameter, IParameter, IParameterEvents, IDisposable, IMultiValueParameter<Units>, IUnitParameter
    {
        /// <summary>
        /// Names handed to NotifyPropChanged so listeners see changes under the public property
        /// names, e.g. UnitsProperty is the string SelectedUnits.
        /// </summary>
        public static class PropertyNames2
        {
            public static readonly string IsEnabledProperty = nameof(IsEnabled);
            public static readonly string UnitsProperty = nameof(SelectedUnits);
            public static readonly string AvailableUnitsProperty = nameof(AvailableUnits);
            public static readonly string Length = nameof(Length);
            public static readonly string Value = nameof(Value);
        }

        public LinearUnitParameter(string toolName, string paramName, ParameterType paramType = ParameterType.Required,
                               ParameterDirection paramDirection = ParameterDirection.Input) :
                               base(toolName, paramName, paramType, paramDirection) { }

        #region Properties & Fields
        private double? _length;
        public double? Length
        {
            get { return _length; }
            set
            {
                // Nullable equality treats two nulls as equal, so clearing an already null length
                // raises nothing.
                if (_length == value) return;
                _length = value;
                // The text uses the enum name, not the abbreviation, e.g. 2.5 with Meters gives
                // "2.5 Meters", which is the shape SetAsText parses back; a null length clears the
                // text.
                ValueAsText = _length == null ? null : $"{_length} {_unit}";
                // Value is derived from Length, so both names are raised.
                NotifyPropChanged(PropertyNames2.Length, PropertyNames2.Value);
            }
        }

        /// <summary>
        /// While this is false the unit selection is frozen, and the parameter reports itself as
        /// single-valued.
        /// </summary>
        private bool unitIsEditable = true;
        public bool IsEnabled
        {
            get { return unitIsEditable; }
            set
            {
                if (unitIsEditable == value) return;
                unitIsEditable = value;
                NotifyPropChanged(PropertyNames2.IsEnabledProperty);
            }
        }

        private Units _unit;
        public Units SelectedUnits
        {
            get { return _unit; }
            set
            {
                if (_unit == value) return;
                // A unit outside AvailableUnits, or any change while IsEnabled is false, is
                // dropped silently with no notification, so callers cannot assume the assignment
                // took effect.
                if (!AvailableUnits.Contains(value) || !IsEnabled) return;
                _unit = value;
                // Rebuilt here too so the stored text follows a unit change even when the number
                // stays the same.
                ValueAsText = _length == null ? null : $"{_length} {_unit}";
                NotifyPropChanged(PropertyNames2.UnitsProperty);
            }
        }

        private IEnumerable<Units> _allowedUnits = UnitCatalog.AllUnits;
        public IEnumerable<Units> AvailableUnits
        {
            // Assigning null is allowed; the next read restores the full catalog.
            get => _allowedUnits ?? (_allowedUnits = UnitCatalog.AllUnits);
            set
            {
                if (_allowedUnits == value)
                    return;
                _allowedUnits = value;
                NotifyPropChanged(PropertyNames2.AvailableUnitsProperty);
            }
        }

        public override string DisplayValue
        {
            get
            {
                // A null length shows as 0 with the unit abbreviation, while ValueAsText is
                // cleared in that case.
                double? value = Length;
                double val = value.GetValueOrDefault();
                return $"{val.ToString()} {XUnitConverter.GetAbbreviatedTextForUnits(SelectedUnits)}";
            }
        }

        /// <summary>
        /// With the default minimum of 0 and maximum of double.MaxValue, any non-negative length
        /// passes the range check in Value.
        /// </summary>
        private double _minimum;
        public double Minimum
        {
            get { return _minimum; }
            set
            {
                // Sometimes ArcGIS Pro also updates these values. When this happens, the framework crashes.
                if (value == _minimum) return; 
                _minimum = value;
                NotifyPropChanged(nameof(Minimum));
            }
        }

        private double _maximum = double.MaxValue;
        public double Maximum
        {
            get { return _maximum; }
            set
            {
                // Sometimes ArcGIS Pro also updates these values. When this happens, the framework crashes.
                if (value == _maximum) return;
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
                if (_interval == value) return;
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
                // The text-based properties are announced as well, so views that show the
                // formatted value refresh.
                NotifyPropChanged(nameof(NumericFormat), nameof(ValueAsText), nameof(DisplayValue));
            }
        }

        public new double? Value
        {
            get
            {
                var length = Length;
                // An out-of-range length reads as null, e.g. Length 12 with Maximum 10 gives null.
                // A null Length also gives null, because lifted comparisons with null are false.
                // The setter stores the value without checking the range.
                if (length < Minimum || length > Maximum)
                    return null;
                return length;
            }
            set
            {
                Length = value;
            }
        }
        #endregion

        public override Task SetAsText(string value)
        {
            if (string.IsNullOrEmpty(value))
                return base.SetAsText(value);
            // Only the first space splits number from unit, e.g. "12.5 Meters" gives "12.5" and
            // "Meters". Text with no space goes to the base class unchanged.
            int pos = value.IndexOf(' ');
            if (pos < 0)
                return base.SetAsText(value);
            string text = value.Substring(0, pos);
            string unitAbbrv = value.Substring(pos + 1);
            double val;
            // The number parses with the current culture, and the unit must match an enum name.
            // Length is set before SelectedUnits, so ValueAsText is rebuilt twice and ends with
            // the new unit, unless the SelectedUnits rules reject it.
            if (double.TryParse(text, out val) && Enum.TryParse(unitAbbrv, out Units unit))
            {
                Length = val;
                SelectedUnits = unit;
                return Task.CompletedTask;
            }
            // A degree sign after the number is accepted as Units.Degree.
            if (unitAbbrv == "º" && double.TryParse(text, out val))
            {
                Length = val;
                SelectedUnits = Units.Degree;
                return Task.CompletedTask;
            }
            // For text neither branch could parse, Length and the unit stay as they were.
            return base.SetAsText(value);
        }

        /// <summary>
        /// The parameter is multi-valued only while the unit can be changed; the allowed units are
        /// its values and the selected unit is FirstValue.
        /// </summary>
        bool IMultiValueParameter<Units>.IsMultiValue => IsEnabled;

        Units IMultiValueParameter<Units>.FirstValue => SelectedUnits;

        IEnumerable<Units> IMultiValueParameter<Units>.Values => AvailableUnits;

        public void ApplySpatialReference(SpatialReference toSpatialReference)
        {
            // The unit is captured before AvailableUnits changes, so it can be kept if the new
            // list still allows it.
            Units origUnits = SelectedUnits;
            if (toSpatialReference.IsUnknown)
            {
                AvailableUnits = UnitCatalog.AllUnits;
                SelectedUnits = Units.Unknown;
                return;
            }
            // A missing unit keeps the current list and only tries Unknown. This and every later
            // assignment goes through the SelectedUnits setter, so it is ignored when the unit is
            // not allowed or IsEnabled is false.
            if (toSpatialReference.Unit == null)
            {
                SelectedUnits = Units.Unknown;
                return;
            }

            // A reference that is neither geographic nor projected leaves AvailableUnits as it
            // was.
            if (toSpatialReference.IsGeographic)
                AvailableUnits = UnitCatalog.GeographicUnits;
            else if (toSpatialReference.IsProjected)
                AvailableUnits = UnitCatalog.ProjectedUnits;

            if (AvailableUnits.Contains(origUnits))
                return;

            // The next choice is the reference's own unit, if the narrowed list allows it;
            // otherwise Degree or Meters is the fallback.
            Units srUnits = UnitCatalog.FromUnit(toSpatialReference.Unit);
            if (AvailableUnits.Contains(srUnits))
            {
                SelectedUnits = srUnits;
                return;
            }

            if (toSpatialReference.IsGeographic)
                SelectedUnits = Units.Degree;
            if (toSpatialReference.IsProjected)
                SelectedUnits = Units.Meters;
        }
    }
}
