using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.UI.ViewModels;

public sealed class DistanceSelectorViewModel : MeasureSelectorViewModel<Units> {
    private const int LastLinearUnitCode = 12;
    private const int FirstAngularUnitCode = 9101;
    private const int LastAngularUnitCode = 9105;

    private readonly LinearUnitParameter _lengthParameter;

    private readonly EnumValueParameter<Units> _enumValueParameter;

    private static readonly Units[] _defaultQuickAccessUnits = [Units.Kilometers, Units.Miles];
    private static readonly Units[] _defaultQuickAccessAngularUnits = [Units.Degree, Units.Radian];

    public override bool Complete
    {
        get
        {
            if (!base.Complete)
            {
                return false;
            }
            if (Parameter.Type == ParameterType.Optional)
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
            return _parameter switch
            {
                LinearUnitParameter length => length.LengthUnits,
                EnumValueParameter<Units> parameter => parameter.Value,
                _ => Units.Unknown,
            };
        }
        set
        {
            if (_lengthParameter != null)
            {
                _lengthParameter.LengthUnits = value;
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
            return _parameter switch
            {
                LinearUnitParameter length => length.GetUnitsAllowed(),
                EnumValueParameter<Units> parameter => parameter.Values,
                _ => null,
            };
        }
    }

    private void _enumValueParameter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e?.PropertyName == EnumValueParameter<Units>.ExpressionPropertyNames.Value || string.IsNullOrEmpty(e?.PropertyName))
        {
            UnitDisplay = _enumValueParameter.Value;
            return;
        }
        if (e?.PropertyName == EnumValueParameter<Units>.ExpressionPropertyNames.Values)
        {
            this.NotifyPropertyChanged();
        }
    }

    private void _lengthParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e?.PropertyName == nameof(LinearUnitParameter.LengthUnits) || string.IsNullOrEmpty(e?.PropertyName))
        {
            UnitDisplay = _lengthParameter.LengthUnits;
        }
        if (e?.PropertyName == LinearUnitParameter.PropertyNames2.AvailableUnitsProperty)
        {
            Units units = _lengthParameter.GetUnitsAllowed().ToList().Last();
            if ((int)units <= LastLinearUnitCode)
            {
                SetQuickAccessUnits(x => (int)x <= LastLinearUnitCode);
                SetQuickAccessAngularUnits(_defaultQuickAccessUnits);
            }
            else if ((int)units >= FirstAngularUnitCode)
            {
                SetQuickAccessUnits(x =>
                    (int)x is >= FirstAngularUnitCode and <= LastAngularUnitCode || x == default || x == Units.Microradian);
                SetQuickAccessAngularUnits(_defaultQuickAccessAngularUnits);
            }
        }
    }

    private async void OnDependencyParameterChanged(IParameter parameter)
    {
        try
        {
            if (_parameter is ToolParameter2 value)
            {
                await value.WaitForFieldValueUpdatedAsync();
            }
        }
        catch
        {
        }
    }

    protected override void Dispose(bool disposing)
    {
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
