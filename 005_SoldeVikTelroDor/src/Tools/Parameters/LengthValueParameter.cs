/*
 * Holds a tool parameter that is a length paired with a unit: a nullable number, a unit limited to
 * an allowed set, and numeric bounds. Text input is split into Length and Unit, and each change to
 * either rewrites ValueAsText as "number unit" and raises change notifications using the names in
 * PropertyNames. Value exposes Length only while it lies between Minimum and Maximum.
 * UpdateUnitsRange narrows the allowed units to the kind of a spatial reference, then picks a
 * fitting unit through the Unit setter, so that setter's checks still apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Geoprocessing;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.Parameters
{
    public class LengthValueParameter : ToolParameter2, IMeasureParameter<Units>
    {
        public LengthValueParameter(string toolName, string paramName, ParameterType paramType = ParameterType.Required, ParameterDirection paramDirection = ParameterDirection.Input)
            : base(toolName, paramName, paramType, paramDirection)
        {
        }


        private double _minimum;
        /// <summary>
        /// Maximum starts at double.MaxValue, so by default only Minimum limits Value.
        /// </summary>
        private double _maximum = double.MaxValue;
        private double _interval = 1;
        private string _numericFormat;

        /// <summary>
        /// Names are taken from lambda expressions, so the notification names follow the property
        /// names if those are renamed. Value reuses the shared numeric name, so listeners see one
        /// name for this and other numeric parameters.
        /// </summary>
        public static class PropertyNames
        {
            public static readonly string CanAlterUnits = ReflectionNameHelper.GetMemberNameWithArg<LengthValueParameter, bool>(t => t.CanAlterUnits);
            public static readonly string Unit = ReflectionNameHelper.GetMemberNameWithArg<LengthValueParameter, Units>(t => t.Unit);
            public static readonly string UnitsRange = ReflectionNameHelper.GetMemberNameWithArg<LengthValueParameter, IEnumerable<Units>>(t => t.UnitsRange);
            public static readonly string Length = ReflectionNameHelper.GetMemberNameWithArg<LengthValueParameter, double?>(t => t.Length);
            public static readonly string Value = PropertyNames2.NumericProperties.Value;
        }

        #region IParameter Implementation

        /// <summary>
        /// A null Length is shown as 0, for example "0 Meters", so the display never reveals that
        /// no value is set.
        /// </summary>
        public override string DisplayValue => $"{Length.GetValueOrDefault()} {Enum.GetName(typeof(Units), Unit)}";

        /// <summary>
        /// Text with no space goes straight to the base handler. Otherwise the part before the
        /// first space is read as the number and the rest as the unit. Any text that neither branch
        /// accepts also falls through to the base handler.
        /// </summary>
        public override Task SetAsText(string text)
        {
            if (!string.IsNullOrWhiteSpace(text))
            {
                var index = text.IndexOf(' ');
                if (index < 0)
                    return base.SetAsText(text);

                var unitAbbreviation = text.Substring(index);
                var value = text.Substring(0, index);
                if (double.TryParse(value, out double d1) && Enum.TryParse(unitAbbreviation, out Units units))
                {
                    // Length is assigned before Unit, and each setter rewrites ValueAsText. If the
                    // Unit setter rejects the unit, Length is still stored and paired with the
                    // previous unit.
                    Length = d1;
                    Unit = units;
                    return Task.CompletedTask;
                }

                if (unitAbbreviation == "??" && double.TryParse(value, out double d2))
                {
                    Length = d2;
                    Unit = Units.Degree;
                    return Task.CompletedTask;
                }
            }

            return base.SetAsText(text);
        }
        #endregion

        #region IMeasureParameter Implementation

        private double? _length;
		/// <summary>
		/// The length value for the measure
		/// </summary>
	    public double? Length
        {
            get => _length;
            // Setting the current value again returns early, so no notification is raised. Value
            // is also notified because it is derived from Length.
            set
            {
				if(_length == value)
	                 return;

	            _length = value;
                if (_length.HasValue)
                    ValueAsText = $"{_length.Value} {_unit}";
                else
                    ValueAsText = null;

                RaisePropertyChanged(PropertyNames.Length);
                RaisePropertyChanged(PropertyNames.Value);
            }
        }

        private bool _canAlterUnits = true;
		/// <summary>
		/// The unit can be changed manually
		/// </summary>
	    public bool CanAlterUnits
        {
            get => _canAlterUnits;
            set
            {
                if (_canAlterUnits == value)
                    return;

                _canAlterUnits = value;
                RaisePropertyChanged(PropertyNames.CanAlterUnits);
            }
        }

        private Units _unit;
		/// <summary>
		/// The unit for the measure
		/// </summary>
	    public Units Unit
        {
            get => _unit;
            // A unit outside UnitsRange, or any change while CanAlterUnits is false, is ignored
            // without error. This also applies to the assignments made in UpdateUnitsRange.
            set
            {
	            var original = _unit;
	            if (original == value)
		            return;

	            if (!UnitsRange.Contains(value))
		            return;

	            if (!CanAlterUnits)
		            return;

	            _unit = value;
	            if (_length.HasValue)
		            ValueAsText = $"{_length.Value} {_unit}";
	            else
		            ValueAsText = null;
	            RaisePropertyChanged(PropertyNames.Unit);
            }
        }

	    private IEnumerable<Units> _unitsRange = UnitCatalog.AllUnits;
		/// <summary>
		/// The list of units to use, default is all
		/// </summary>
	    public IEnumerable<Units> UnitsRange
	    {
		    // A null assignment is replaced on the next read, so the getter never returns null and
		    // falls back to every unit.
		    get => _unitsRange ?? (_unitsRange = UnitCatalog.AllUnits);
		    set
		    {
			    if (_unitsRange == value)
				    return;

			    _unitsRange = value;
			    RaisePropertyChanged(PropertyNames.UnitsRange);
		    }
	    }

		/// <summary>
		/// Format to use when converting the linear unit to a string
		/// </summary>
	    public string NumericFormat
		{
			get => _numericFormat;
			set
			{
				if (_numericFormat == value)
					return;

				_numericFormat = value;
				RaisePropertyChanged(PropertyNames2.NumericProperties.NumericFormat);
				RaisePropertyChanged(PropertyNames2.Parameter.DisplayValue);
				RaisePropertyChanged(PropertyNames2.Parameter.ValueAsText);
			}
		}
	    #endregion

        #region INumericParameter Implementation

        /// <summary>
        /// The value for the measure
        /// </summary>
        public double? Value
        {
            // Out-of-range lengths read as null without being cleared. With Minimum 0 and Maximum
            // 10, a Length of 12 gives null while Length stays 12. Because Minimum defaults to 0,
            // negative lengths read as null by default.
            get
            {
                var length = Length;
                if (length.HasValue && length.Value < Minimum)
                {
	                return null;
				}

	            if(length.HasValue && length.Value > Maximum)
		            return null;

                return length;
            }
            // Writing Value goes straight to Length with no range check, so reading it back may
            // give null.
            set => Length = value;
        }

        public double Minimum
        {
            get => _minimum;
            set
            {
                if (value == _minimum)
                    return;

                _minimum = value;
                RaisePropertyChanged(PropertyNames2.NumericProperties.Minimum);
            }
        }

        public double Maximum
        {
            get => _maximum;
            set
            {
                if (value == _maximum)
                    return;

                _maximum = value;
                RaisePropertyChanged(PropertyNames2.NumericProperties.Maximum);
            }
        }

        public double Interval
        {
            get => _interval;
            set
            {
                if (_interval == value)
                    return;

                _interval = value;
                RaisePropertyChanged(PropertyNames2.NumericProperties.Interval);
            }
        }

        #endregion

        public void UpdateUnitsRange(SpatialReference spatialReference)
        {
            var oldUnit = _unit;
            // An unknown reference, or one with no unit, reopens every unit and tries to set Unit
            // to Units.Unknown.
            if (spatialReference.IsUnknown || spatialReference.Unit == null)
            {
                UnitsRange = UnitCatalog.AllUnits;
                Unit = Units.Unknown;
                return;
            }

            // A reference that is neither geographic nor projected keeps the previous UnitsRange.
            if (spatialReference.IsGeographic)
                UnitsRange = UnitCatalog.GeographicUnits;
            else if (spatialReference.IsProjected)
                UnitsRange = UnitCatalog.ProjectedUnits;

            // The current unit is kept when the new range still allows it.
            if (UnitsRange.Contains(oldUnit))
                return;

            // If the current unit is no longer allowed, the next choice is the reference's own
            // unit mapped through UnitCatalog. If that is also outside the range, Unit falls back
            // to Degree for geographic references and Meters for projected ones.
            var otherUnit = UnitCatalog.FromUnit(spatialReference.Unit);
            if (UnitsRange.Contains(otherUnit))
            {
                Unit = otherUnit;
                return;
            }

            if (spatialReference.IsGeographic)
                Unit = Units.Degree;

            if (spatialReference.IsProjected)
                Unit = Units.Meters;

            if (spatialReference.IsUnknown)
                Unit = Units.Unknown;
        }
	}
}
