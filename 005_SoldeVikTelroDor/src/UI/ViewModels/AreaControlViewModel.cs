/*
 * Binds an area-units editor to a tool parameter that is either an area parameter, holding units
 * plus a value, or an enumeration parameter holding just an area unit. The constructor detects
 * which kind it was given and subscribes to its change notifications. The handlers then push
 * parameter changes into the base view model's Units. Edits flow the other way through the
 * UnitsFromParameter setter. Dispose detaches both handlers, so it must run to release the
 * parameter's reference to this view model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Validation;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using System.Linq;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class AreaControlViewModel : MeasureControlViewModel<XtAreaUnits>
    {
        /// <summary>
        /// Quick-access units handed to the base constructor; an area parameter's UnitsRange later
        /// replaces them through UpdateValueQuickAccessUnits.
        /// </summary>
        private static readonly XtAreaUnits[] DefaultQuickAccessUnits = new XtAreaUnits[]
        {
            XtAreaUnits.SquareMeters,
            XtAreaUnits.SquareFeet
        };

        private readonly AreaParameter _areaParameter;
        private readonly EnumValueParameter<XtAreaUnits> _enumValueParameter;

        public AreaControlViewModel(IToolParameter parameter, Predicate<XtAreaUnits> unitsFilter = null)
            : base(parameter, DefaultQuickAccessUnits, unitsFilter)
        {
            // Both casts use as, so only a matching field becomes non-null; for any other
            // parameter type both stay null and no handler is attached.
            _areaParameter = parameter as AreaParameter;
            if (_areaParameter != null)
                _areaParameter.PropertyChanged += _areaParameter_PropertyChanged;

            _enumValueParameter = parameter as EnumValueParameter<XtAreaUnits>;
            if (_enumValueParameter != null)
                _enumValueParameter.PropertyChanged += _enumValueParameter_PropertyChanged;
        }

        private void _enumValueParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // An empty or null property name means all properties changed, so it is treated like a
            // Value change.
            if (e.PropertyName == "Value" || String.IsNullOrEmpty(e.PropertyName))
            {
                this.Units = _enumValueParameter.Value;
                return;
            }
            if (e.PropertyName == "Error")
            {
                this.ResetValue();
            }
        }

        private void _areaParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // There is no return here, so a single notification can also reach the UnitsRange
            // check below.
            if (e.PropertyName == "Units" || String.IsNullOrEmpty(e.PropertyName))
                this.Units = _areaParameter.Units;
            if (e.PropertyName == AreaParameter.PropertyNames.UnitsRange)
            {
                // The range is copied into a list and its Contains method becomes the filter; for
                // a range of SquareMeters and Acres, SquareFeet is dropped from quick access.
                var quickUnits = _areaParameter.UnitsRange.ToList();
                this.UpdateValueQuickAccessUnits(quickUnits.Contains);
            }
        }

        protected override bool CanShowUnits
        {
            get { return _areaParameter != null || _enumValueParameter != null; }
        }

        protected override bool CanShowValue
        {
            get { return _areaParameter != null; }
        }

        protected override XtAreaUnits UnitsFromParameter
        {
            get
            {
                // Reads through the base _parameter with the same precedence as the setter, area
                // first and then enum; any other parameter yields UnknownAreaUnits.
                if (_parameter is AreaParameter parameter)
                    return parameter.Units;
                else if (_parameter is EnumValueParameter<XtAreaUnits> enumValue)
                    return enumValue.Value;
                else
                    return XtAreaUnits.UnknownAreaUnits;
            }
            set
            {
                if (_areaParameter != null)
                    _areaParameter.Units = value;
                else if (_enumValueParameter != null)
                    _enumValueParameter.Value = value;
            }
        }

        protected override IEnumerable<XtAreaUnits> UnitsDomain
        {
            get
            {
                // Null for an area parameter, so no explicit list of allowed units is supplied
                // from here.
                var enumParam = _enumValueParameter;
                if (enumParam == null)
                    return null;
                return enumParam.ValueList;
            }
        }

        protected override void Dispose(Boolean disposing)
        {
            if (_areaParameter != null)
            {
                _areaParameter.PropertyChanged -= _areaParameter_PropertyChanged;
            }

            if (_enumValueParameter != null)
            {
                _enumValueParameter.PropertyChanged -= _enumValueParameter_PropertyChanged;
            }

            base.Dispose(disposing);
        }
    }
}
