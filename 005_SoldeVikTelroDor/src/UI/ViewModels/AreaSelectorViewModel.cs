/*
 * Adapts an area parameter to a units selector built on MeasureSelectorViewModel. The wrapped
 * parameter is either a NumericParameter, which exposes both units and a value, or an enum
 * parameter over area units, which exposes units only. The constructor keeps whichever cast
 * succeeds and subscribes to its PropertyChanged. The handlers turn parameter notifications into
 * SelectedUnits or AllUnits notifications, or into a new units filter. Dispose removes the
 * subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.UI.ViewModels;

public sealed class AreaSelectorViewModel : MeasureSelectorViewModel<XtAreaUnits> {

    protected override bool CanShowUnits => _areaParameter != null || _enumValueParameter != null;

    protected override bool CanShowValue => _areaParameter != null;

    /// <summary>
    /// The getter matches on the base _parameter, while the setter uses the cast fields. When the
    /// parameter is neither type, the getter yields UnknownAreaUnits and assignments are ignored.
    /// </summary>
    protected override XtAreaUnits UnitsFromParameter
    {
        get
        {
            return _parameter switch {
                NumericParameter parameter => parameter.AreaUnits,
                EnumValueParameter<XtAreaUnits> parameter => parameter.Value,
                _ => XtAreaUnits.UnknownAreaUnits
            };
        }
        set
        {
            if (_areaParameter != null) {
                _areaParameter.AreaUnits = value;
            }
            else if (_enumValueParameter != null) {
                _enumValueParameter.Value = value;
            }
        }
    }

    /// <summary>
    /// Only an enum parameter supplies a domain, so a NumericParameter yields null here.
    /// </summary>
    protected override IEnumerable<XtAreaUnits> UnitsDomain => _enumValueParameter?.Values;

    private readonly NumericParameter _areaParameter;
    private readonly EnumValueParameter<XtAreaUnits> _enumValueParameter;

    public AreaSelectorViewModel(IParameter parameter, Predicate<XtAreaUnits> unitsFilter = null)
        : base(parameter, DefaultQuickAccessUnits, unitsFilter)
    {
        _areaParameter = parameter as NumericParameter;
        if (_areaParameter != null)
        {
            _areaParameter.PropertyChanged += _areaParameter_PropertyChanged;
        }
        _enumValueParameter = parameter as EnumValueParameter<XtAreaUnits>;
        if (_enumValueParameter != null)
        {
            _enumValueParameter.PropertyChanged += _enumValueParameter_PropertyChanged;
        }
    }

    private void _enumValueParameter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // A null or empty property name means all properties changed, so the selection is
        // refreshed. The return skips the Values check in that case.
        if (e?.PropertyName == nameof(_enumValueParameter.Value) || string.IsNullOrEmpty(e?.PropertyName))
        {
            OnPropertyChanged(nameof(SelectedUnits));
            return;
        }
        if (e?.PropertyName == nameof(_enumValueParameter.Values))
        {
            OnPropertyChanged(nameof(AllUnits));
        }
    }
    private void _areaParameter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // There is no return here, so both checks run. An empty name only matches the first check.
        if (e?.PropertyName == nameof(NumericParameter.AreaUnits) || string.IsNullOrEmpty(e?.PropertyName))
        {
            OnPropertyChanged(nameof(SelectedUnits));
        }
        if (e?.PropertyName == NumericParameter.NumericPropertyNames.AvailableUnitsProperty)
        {
            // The list is a snapshot, so the filter keeps the units available when the event
            // fired. For example, {SquareMeters, Acres} admits only those two, until another
            // AvailableUnitsProperty notification replaces it.
            var units = _areaParameter.AvailableUnits.ToList();
            UnitsFilter = new Predicate<XtAreaUnits>(units.Contains);
        }
    }

    protected override void Dispose(bool disposing)
    {
        // The IsDisposed guard stops a repeated Dispose from detaching handlers again. The base
        // Dispose is still reached on every call.
        if (!IsDisposed && disposing)
        {
            if (_areaParameter != null)
            {
                _areaParameter.PropertyChanged -= _areaParameter_PropertyChanged;
            }
            if (_enumValueParameter != null)
            {
                _enumValueParameter.PropertyChanged -= _enumValueParameter_PropertyChanged;
            }
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// These are passed to the base constructor as the quick-access units.
    /// </summary>
    private static readonly XtAreaUnits[] DefaultQuickAccessUnits = [XtAreaUnits.SquareMeters, XtAreaUnits.SquareFeet];
}
