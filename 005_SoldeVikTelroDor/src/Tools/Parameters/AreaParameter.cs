/*
 * Models an area-valued tool parameter: a nullable area, the unit it is measured in, a list of
 * selectable units, and numeric bounds, step and format for editors. Every setter skips unchanged
 * values and raises change notifications, using names from the nested PropertyNames class or
 * shared numeric names. Value is derived from Area and Minimum, so the Area setter also announces
 * Value and DisplayValue. UpdateUnitsRange picks the unit list from a spatial reference, and it
 * can only move the unit through the XtAreaUnits setter while CanAlterUnits is true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Editing.Templates;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Geoprocessing;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.Parameters
{
    public sealed class AreaParameter : ToolParameter2, IMeasureParameter<XtAreaUnits>
    {
        #region Fields

        private const XtAreaUnits DefaultUnit = XtAreaUnits.SquareMeters;

        private double _minimum;
        /// <summary>
        /// The upper bound starts at double.MaxValue, so no maximum applies until one is set.
        /// </summary>
        private double _maximum = double.MaxValue;
        private double _increment = 1;
        private string _numericFormat;
        private double? _area;
        private XtAreaUnits _units;
        /// <summary>
        /// Starts with the default unit list; the UnitsRange getter restores this list whenever
        /// null has been assigned.
        /// </summary>
        private IEnumerable<XtAreaUnits> _range = UnitCatalog.DefaultAreaUnits;

        private bool _canAlterUnits = true;

        #endregion

        #region Constructors

        public AreaParameter(string toolName, string paramName, 
            ParameterType paramType = ParameterType.Required, 
            ParameterDirection paramDirection = ParameterDirection.Input) 
            : base(toolName, paramName, paramType, paramDirection)
        {
        }

        #endregion

        #region Public Properties

        public double? Area
        {
            get => _area;
            set
            {
                // Equals treats two nulls as equal, so clearing an already empty area fires no
                // notifications.
                if (Equals(_area, value)) return;
                _area = value;
                OnPropertyChanged(PropertyNames.Area);
                // Value and the displayed text are computed from Area, so their bindings are told
                // to refresh as well.
                OnPropertyChanged(PropertyNames.Value);
                OnPropertyChanged(PropertyNames2.Parameter.DisplayValue);
                OnPropertyChanged(PropertyNames2.NumericProperties.Value);
            }
        }

        /// <summary>
        /// Indicates whether the units can be changed by the user
        /// </summary>
        public bool CanAlterUnits
        {
            get => _canAlterUnits;
            set
            {
                if (_canAlterUnits == value) return;
                _canAlterUnits = value;
                OnPropertyChanged(PropertyNames.CanAlterUnits);
            }
        }


        public XtAreaUnits XtAreaUnits
        {
            get => _units;
            set
            {
                if (_units == value) return;
                // When CanAlterUnits is false the assignment is dropped silently, including
                // assignments made by UpdateUnitsRange.
                if (!CanAlterUnits) return;
                _units = value;
                OnPropertyChanged(PropertyNames.XtAreaUnits);
            }
        }

        public XtAreaUnits Unit => XtAreaUnits;

        public IEnumerable<XtAreaUnits> UnitsRange
        {
            // If the field was set to null, the getter reassigns the default list without raising
            // a notification.
            get => _range ?? (_range = UnitCatalog.DefaultAreaUnits);
            set
            {
                if (Equals(_range, value)) return;
                _range = value;
                OnPropertyChanged(PropertyNames.UnitsRange);
            }
        }

        #endregion


        #region IRangedValueParameter

        public double Minimum
        {
            get => _minimum;
            set
            {
                if (value == _minimum) return;
                _minimum = value;
                OnPropertyChanged(PropertyNames2.NumericProperties.Minimum);
            }
        }

        public double Maximum
        {
            get => _maximum;
            set
            {
                if (value == _maximum) return;
                _maximum = value;
                OnPropertyChanged(PropertyNames2.NumericProperties.Maximum);
            }
        }

        public double Interval
        {
            get => _increment;
            set
            {
                if (_increment == value) return;
                _increment = value;
                OnPropertyChanged(PropertyNames2.NumericProperties.Interval);
            }
        }

        public string NumericFormat
        {
            get => _numericFormat;
            set
            {
                if (string.Equals(_numericFormat, value)) return;
                _numericFormat = value;
                OnPropertyChanged(PropertyNames2.NumericProperties.NumericFormat);
                OnPropertyChanged(PropertyNames2.Parameter.DisplayValue);
                OnPropertyChanged(PropertyNames2.NumericProperties.Value);
            }
        }

        public new double? Value
        {
            get
            {
                var result = Area;
                // Areas at or below Minimum read as no value. With Minimum 0, Area 0 gives null
                // and Area 2.5 gives 2.5; a null Area also gives null because the lifted
                // comparison is false.
                return result <= Minimum ? null : result;
            }
            set => TextConformance.SetIorDValue(this, value);
        }


        #endregion

        public void UpdateUnitsRange(SpatialReference spatialReference)
        {
            // A missing spatial reference, or one without a unit, falls back to the default unit
            // list and the unknown area unit.
            if (spatialReference?.Unit is null)
            {
                UnitsRange = UnitCatalog.DefaultAreaUnits;
                if (!Unit.Equals(XtAreaUnits.UnknownAreaUnits))
                    XtAreaUnits = XtAreaUnits.UnknownAreaUnits;
                return;
            }
            UnitsRange = UnitCatalog.AreaUnits;
            // With a known unit, the full catalog is offered and an unset unit (the enum's default
            // value) becomes square meters; a unit already chosen is kept.
            if (Unit.Equals(default(XtAreaUnits)))
                XtAreaUnits = DefaultUnit;
        }

        #region Defined Properties Names

        /// <summary>
        /// Hides the base PropertyNames. Names are read from each lambda's member expression, and
        /// Value reuses the shared numeric Value name so both notifications match.
        /// </summary>
        public new static class PropertyNames
        {
            public static readonly string Area = ReflectionNameHelper.GetMemberNameWithArg((AreaParameter pr) => pr.Area);
            public static readonly string CanAlterUnits = ReflectionNameHelper.GetMemberNameWithArg((AreaParameter pr) => pr.CanAlterUnits);
            public static readonly string XtAreaUnits = ReflectionNameHelper.GetMemberNameWithArg((AreaParameter pr) => pr.XtAreaUnits);
            public static readonly string UnitsRange = ReflectionNameHelper.GetMemberNameWithArg((AreaParameter pr) => pr.UnitsRange);
            public static readonly string Value = PropertyNames2.NumericProperties.Value;
        }

        #endregion

    }
}
