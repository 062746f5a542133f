/*
 * Adapts a distance parameter to a units selector that handles both linear and angular units. The
 * pattern is the same as the area selector: the constructor keeps a LinearUnitParameter or an enum
 * parameter over Units, and subscribes to its PropertyChanged. It also hooks a ToolParameter2's
 * ValueChanged so that the parameter revalidates itself. When a length parameter's available units
 * change, the selector switches its filter and quick-access units between the linear and angular
 * families. The choice uses the numeric code of the last available unit. Complete adds a rule that
 * lets an optional parameter be left empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.UI.ViewModels;

public sealed class DistanceSelectorViewModel : MeasureSelectorViewModel<Units> {
    /// <summary>
    /// The numeric codes of Units are split into ranges. Codes up to 12 count as linear, and codes
    /// 9101 through 9105 count as angular.
    /// </summary>
    private const int LastLinearUnitCode = 12;
    private const int FirstAngularUnitCode = 9101;
    private const int LastAngularUnitCode = 9105;

    private readonly LinearUnitParameter _lengthParameter;

    private readonly EnumValueParameter<Units> _enumValueParameter;

    private static readonly Units[] _defaultQuickAccessUnits = [Units.Kilometers, Units.Miles];
    private static readonly Units[] _defaultQuickAccessAngularUnits = [Units.Degree, Units.Radian];

    public DistanceSelectorViewModel(IParameter parameter, Predicate<Units> unitsFilter = null)
        : base(parameter, _defaultQuickAccessUnits, unitsFilter)
    {
        _lengthParameter = parameter as LinearUnitParameter;
        if (_lengthParameter != null)
        {
            _lengthParameter.PropertyChanged += _lengthParameter_PropertyChanged;
        }
        _enumValueParameter = parameter as EnumValueParameter<Units>;
        if (_enumValueParameter != null)
        {
            _enumValueParameter.PropertyChanged += _enumValueParameter_PropertyChanged;
        }
        if (parameter is ToolParameter2 toolParameter)
        {
            toolParameter.ValueChanged += OnDependencyParameterChanged;
        }
    }

    /// <summary>Whether the page is complete without a distance when its parameter is optional.</summary>
    public bool AllowEmpty { get; set; } = true;

    public override bool Complete
    {
        get
        {
            // For example, a required parameter whose Value is null returns false even when the
            // base check passes. The same is true of an optional one when AllowEmpty is false.
            if (!base.Complete)
            {
                return false;
            }
            if (Parameter.Kind == ParameterType.Optional && AllowEmpty)
            {
                return true;
            }
            return Value.HasValue;
        }
    }

    protected override bool CanShowUnits => _lengthParameter != null || _enumValueParameter != null;

    protected override bool CanShowValue => _lengthParameter != null;

    protected override Units UnitsFromParameter
    {
        get
        {
            // If the parameter is neither type, the getter returns Unknown and the setter does
            // nothing.
            return _parameter switch
            {
                LinearUnitParameter length => length.SelectedUnits,
                EnumValueParameter<Units> parameter => parameter.Value,
                _ => Units.Unknown,
            };
        }
        set
        {
            if (_lengthParameter != null)
            {
                _lengthParameter.SelectedUnits = value;
            }
            else if (_enumValueParameter != null)
            {
                _enumValueParameter.Value = value;
            }
        }
    }

    protected override IEnumerable<Units> UnitsDomain
    {
        get
        {
            // Without a length or enum parameter, the domain is null.
            return _parameter switch
            {
                LinearUnitParameter length => length.AvailableUnits,
                EnumValueParameter<Units> parameter => parameter.Values,
                _ => null,
            };
        }
    }

    private void _enumValueParameter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // A null or empty name is treated as a full refresh of the selection. The return skips the
        // Values check.
        if (e?.PropertyName == EnumValueParameter<Units>.ExpressionPropertyNames.Value || string.IsNullOrEmpty(e?.PropertyName))
        {
            OnPropertyChanged(nameof(SelectedUnits));
            return;
        }
        if (e?.PropertyName == EnumValueParameter<Units>.ExpressionPropertyNames.Values)
        {
            OnPropertyChanged(nameof(AllUnits));
        }
    }

    private void _lengthParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e?.PropertyName == nameof(LinearUnitParameter.SelectedUnits) || string.IsNullOrEmpty(e?.PropertyName))
        {
            OnPropertyChanged(nameof(SelectedUnits));
        }
        if (e?.PropertyName == LinearUnitParameter.PropertyNames2.AvailableUnitsProperty)
        {
            // Only the last available unit decides the family, and Last throws if the list is
            // empty. For example, if the last unit has code 9102, the angular branch runs. If its
            // code lies between 13 and 9100, neither branch runs, and the previous filter and
            // quick-access units stay.
            Units units = _lengthParameter.AvailableUnits.ToList().Last();
            if ((int)units <= LastLinearUnitCode)
            {
                UnitsFilter = (x => (int)x <= LastLinearUnitCode);
                QuickAccessUnits = _defaultQuickAccessUnits;
            }
            else if ((int)units >= FirstAngularUnitCode)
            {
                // This admits codes 9101 to 9105, the default Units value, and Microradian.
                UnitsFilter = (x =>
                    (int)x is >= FirstAngularUnitCode and <= LastAngularUnitCode || x == default || x == Units.Microradian);
                QuickAccessUnits = _defaultQuickAccessAngularUnits;
            }
        }
    }

    /// <summary>
    /// Validate always runs on this view model's own parameter, whichever parameter raised the
    /// event. Any exception is caught and dropped, so none escapes this async void handler.
    /// </summary>
    private async void OnDependencyParameterChanged(IParameter parameter)
    {
        try
        {
            if (_parameter is ToolParameter2 value)
            {
                await value.Validate();
            }
        }
        catch
        {
        }
    }

    protected override void Dispose(bool disposing)
    {
        // Besides the PropertyChanged handlers, this also detaches the ValueChanged hook from the
        // constructor. The IsDisposed guard keeps a repeated call from detaching them again.
        if (!IsDisposed && disposing)
        {
            if (_lengthParameter != null)
            {
                _lengthParameter.PropertyChanged -= _lengthParameter_PropertyChanged;
            }
            if (_enumValueParameter != null)
            {
                _enumValueParameter.PropertyChanged -= _enumValueParameter_PropertyChanged;
            }
            if (_parameter is ToolParameter2 parameter)
            {
                parameter.ValueChanged -= OnDependencyParameterChanged;
            }
        }
        base.Dispose(disposing);
    }
}
