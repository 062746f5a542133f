/*
 * Drives a two-value distance control. The minimum side uses the inherited `_parameter` and the
 * maximum side uses `_secparameter`, and each side has its own unit selection. Units come either
 * from a length parameter, which holds a value plus units, or from an enum parameter, whose value
 * is the unit itself. Choosing a minimum unit also pushes that unit to the maximum side, both
 * directly in `SelectedUnits` and through the `PropertyChanged` handler. The maximum side keeps
 * its own pinned list: quick-access units, plus at most one extra chosen unit at index 0.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using SoldeVik.TelroDor.Geoprocessing;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.Validation;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels;

public sealed class DoubleDistanceControlViewModel : MeasureControlViewModel<Units>
{
	private readonly EnumValueParameter<Units> _enumValueParameterMax;

	private readonly EnumValueParameter<Units> _enumValueParameterMin;

	private readonly LengthValueParameter _lengthValueParameterMax;

	private readonly LengthValueParameter _lengthValueParameterMin;

	private readonly INumericParameter _secnumericParameter;

	private readonly IToolParameter? _secparameter;

	private bool _secIsOtherUnitsPopupOpen;

	private bool _secotherUnitsPinned;

	private ObservableCollection<EnumUIItem<Units>> _secpinnedUnits = new ObservableCollection<EnumUIItem<Units>>();

	private EnumUIItem<Units> _secSelectedItem;

	private static readonly Units[] _defaultQuickAccessAngularUnits = new Units[2]
	{
		Units.Degree,
		Units.Radian
	};

	private static readonly Units[] _defaultQuickAccessUnits = new Units[2]
	{
		Units.Kilometers,
		Units.Miles
	};

	private readonly ICommand _secSelectItemByEnterOrMouseLeftButtonCommand;

	/// <summary>
	/// Tooltip for the maximum side; null when no second parameter is set.
	/// </summary>
	public string? MaxTooltip => _secparameter?.GetTooltip();

	public string? MinTooltip => _parameter?.GetTooltip();

	public bool SecIsOtherUnitsPopupOpen
	{
		get
		{
			return _secIsOtherUnitsPopupOpen;
		}
		set
		{
			if (value != _secIsOtherUnitsPopupOpen)
			{
				if (value)
				{
					// On opening, the popup's highlighted item is synced to the current maximum
					// unit. It becomes null if that unit is not in the pinned list.
					SecSelectedItem = SecPinnedUnits.FirstOrDefault((EnumUIItem<Units> i) => i.ToEnum().Equals(SecSelectedUnits));
				}
				OnPropertyChanging(() => SecIsOtherUnitsPopupOpen);
				_secIsOtherUnitsPopupOpen = value;
				OnPropertyChanged(() => SecIsOtherUnitsPopupOpen);
			}
		}
	}

	public IToolParameter? SecParameter => _secparameter;

	public ObservableCollection<EnumUIItem<Units>> SecPinnedUnits => _secpinnedUnits;

	public EnumUIItem<Units> SecSelectedItem
	{
		get
		{
			return _secSelectedItem;
		}
		set
		{
			// Reference comparison: only a different item instance raises the change
			// notifications.
			if (value != _secSelectedItem)
			{
				OnPropertyChanging(() => SecSelectedItem);
				_secSelectedItem = value;
				OnPropertyChanged(() => SecSelectedItem);
			}
		}
	}

	public Units SecSelectedUnits
	{
		get
		{
			return SecUnitsFromParameter;
		}
		set
		{
			// `SecUpdatePinnedUnits` and `BuildPinnedUnits` raise this guard while they edit
			// `_secpinnedUnits`. Unit writes that arrive during those edits are ignored.
			if (!_preventSelectUnits)
			{
				SecUpdatePinnedUnits(value);
				OnPropertyChanging(() => SecSelectedUnits);
				SecUnitsFromParameter = value;
				OnPropertyChanged(() => SecSelectedUnits);
				RunValidation();
				// Runs after validation so the highlighted item matches the unit just stored.
				SecSelectedItem = SecPinnedUnits.FirstOrDefault((EnumUIItem<Units> i) => i.ToEnum().Equals(value));
			}
		}
	}

	public ICommand SecSelectItemByEnterOrMouseLeftButtonCommand => _secSelectItemByEnterOrMouseLeftButtonCommand;

	public Units SelectedUnits
	{
		get
		{
			return UnitsFromParameter;
		}
		set
		{
			// Runs before the guard check, so the maximum side follows the minimum side even when
			// the minimum update itself is suppressed.
			SecSelectedUnits = value;
			if (!_preventSelectUnits)
			{
				UpdatePinnedUnits(value);
				OnPropertyChanging(() => SelectedUnits);
				UnitsFromParameter = value;
				OnPropertyChanged(() => SelectedUnits);
				RunValidation();
				SelectedItem = SecPinnedUnits.FirstOrDefault((EnumUIItem<Units> i) => i.ToEnum().Equals(value));
			}
		}
	}

	public double? ValueMax
	{
		get
		{
			// With no numeric parameter this reports 0.0 rather than null.
			return _secnumericParameter != null ? _secnumericParameter.GetValue() : 0.0;
		}
		set
		{
			// Values are compared with `object.Equals`, so setting the same value again skips both
			// notification and validation.
			if (_secnumericParameter != null && !object.Equals(_secnumericParameter.GetValue(), value))
			{
				OnPropertyChanging(() => ValueMax);
				_secnumericParameter.SetValue(value);
				OnPropertyChanged(() => ValueMax);
				RunValidation();
			}
		}
	}

	protected override bool CanShowUnits
	{
		get
		{
			// Units can be shown when the minimum side has either a length parameter or an enum
			// parameter.
			if (_lengthValueParameterMin == null)
			{
				return _enumValueParameterMin != null;
			}
			return true;
		}
	}

	protected override bool CanShowValue => _lengthValueParameterMin != null;

	protected Units SecUnitsFromParameter
	{
		get
		{
			// Reads through `_secparameter` by runtime type but writes through the typed max
			// fields. It reports `Unknown` when `_secparameter` is neither type.
			if (_secparameter is LengthValueParameter lengthValueParameter)
			{
				return lengthValueParameter.GetUnits();
			}
			if (_secparameter is EnumValueParameter<Units> enumValueParameter)
			{
				return enumValueParameter.GetValue();
			}
			return Units.Unknown;
		}
		set
		{
			// Length parameters take precedence. If neither max field is set, the assignment does
			// nothing.
			if (_lengthValueParameterMax != null)
			{
				_lengthValueParameterMax.SetUnits(value);
			}
			else if (_enumValueParameterMax != null)
			{
				_enumValueParameterMax.SetValue(value);
			}
		}
	}

	protected override IEnumerable<Units>? UnitsDomain
	{
		get
		{
			if (_parameter is LengthValueParameter lengthValueParameter)
			{
				return lengthValueParameter.GetUnitsRange();
			}
			if (_parameter is EnumValueParameter<Units> enumValueParameter)
			{
				return enumValueParameter.GetValues();
			}
			// Null means no unit domain is available for the minimum side.
			return null;
		}
	}

	protected override Units UnitsFromParameter
	{
		get
		{
			if (_parameter is LengthValueParameter lengthValueParameter)
			{
				return lengthValueParameter.GetUnits();
			}
			if (_parameter is EnumValueParameter<Units> enumValueParameter)
			{
				return enumValueParameter.GetValue();
			}
			return Units.Unknown;
		}
		set
		{
			// Same precedence as the maximum side: a length parameter wins over an enum parameter.
			if (_lengthValueParameterMin != null)
			{
				_lengthValueParameterMin.SetUnits(value);
			}
			else if (_enumValueParameterMin != null)
			{
				_enumValueParameterMin.SetValue(value);
			}
		}
	}

	public DoubleDistanceControlViewModel()
	{
		// The command parameter must be an `EnumUIItem<Units>`, or the cast throws. Picking an
		// item applies its unit and closes the popup.
		_secSelectItemByEnterOrMouseLeftButtonCommand = new RelayCommand(delegate(object x)
		{
			SecSelectedUnits = ((EnumUIItem<Units>)x).ToEnum();
			SecIsOtherUnitsPopupOpen = false;
		});
		PropertyChanged += DoubleDistanceControlViewModel_PropertyChanged;
	}

	private void DoubleDistanceControlViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
	{
		// `_parameterValidated` must be false for the mirroring to run. The pinned list is updated
		// first so the copied item and unit can be found in it.
		if (e.Is((DoubleDistanceControlViewModel c) => c.SelectedUnits) && !_parameterValidated)
		{
			SecUpdatePinnedUnits(SelectedUnits);
			SecSelectedItem = SelectedItem;
			SecSelectedUnits = SelectedUnits;
		}
	}

	private void SecInitialize()
	{
		// Resetting the flag makes `BuildPinnedUnits` drop any previously pinned extra unit. The
		// maximum unit then starts equal to the minimum unit.
		_secotherUnitsPinned = false;
		BuildPinnedUnits();
		SecUnitsFromParameter = UnitsFromParameter;
		OnPropertiesChanged(nameof(SelectedUnits), nameof(SecSelectedUnits));
	}

	private void _lengthValueParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
	{
		if (e.Is((DoubleDistanceControlViewModel c) => c.SelectedUnits) || string.IsNullOrEmpty(e.PropertyName))
		{
			UpdatePinnedUnits(_lengthValueParameterMin.GetUnits());
		}
		if (e.PropertyName == LengthValueParameter.PropertyNames.UnitsRange)
		{
			// The last unit in the range picks the unit family. For example, a range ending at
			// `Decimeters` or below is treated as linear, with Kilometers and Miles as quick
			// access. A range ending at `Radian` or above is treated as angular, with Degree and
			// Radian. Ranges ending in between change nothing, and an empty range makes `Last()`
			// throw.
			Units lastUnits = _lengthValueParameterMin.GetUnitsRange().ToList().Last();
			if (lastUnits <= Units.Decimeters)
			{
				FilterUnits((Units x) => x <= Units.Decimeters);
				SetQuickAccessUnits(_defaultQuickAccessUnits);
				BuildPinnedUnits();
			}
			else if (lastUnits >= Units.Radian)
			{
				// Angular filtering keeps `Radian` through `Grad`, plus `Unknown` and
				// `Microradian`.
				FilterUnits((Units x) => (x >= Units.Radian && x <= Units.Grad) || x == Units.Unknown || x == Units.Microradian);
				SetQuickAccessUnits(_defaultQuickAccessAngularUnits);
				BuildPinnedUnits();
			}
		}
	}

	private void _enumValueParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
	{
		if (e.PropertyName == EnumValueParameter<Units>.PropertyNames.Value || string.IsNullOrEmpty(e.PropertyName))
		{
			UpdatePinnedUnits(_enumValueParameterMin.GetValue());
		}
		else if (e.PropertyName == EnumValueParameter<Units>.PropertyNames.Values)
		{
			// A new set of allowed values rebuilds all units first, then the pinned list, because
			// `BuildPinnedUnits` reads `_allUnits`.
			UpdateAllUnits();
			BuildPinnedUnits();
		}
	}

	private void _enumMaxValueParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
	{
		if (e.PropertyName == EnumValueParameter<Units>.PropertyNames.Value || string.IsNullOrEmpty(e.PropertyName))
		{
			SecUpdatePinnedUnits(_enumValueParameterMax.GetValue());
		}
		else if (e.PropertyName == EnumValueParameter<Units>.PropertyNames.Values)
		{
			UpdateAllUnits();
			BuildPinnedUnits();
		}
	}

	private void ClearErrors(string propertyName)
	{
		ErrorsContainer.ClearErrors(propertyName);
	}

	protected void SecChangeSelectedUnits(Units unit)
	{
		// Unlike the `SecSelectedUnits` setter, this bypasses the guard and the pinned-list
		// update. It also raises only the changed notification.
		SecUnitsFromParameter = unit;
		OnPropertyChanged(() => SecSelectedUnits);
		RunValidation();
	}

	private void SecParameterValidated(IToolParameter parameter, IValidationResult validationResult)
	{
		// The maximum side's validation result is recorded under the `ValueMax` property name.
		HandleValidationResult(nameof(ValueMax), validationResult, true);
	}

	private void SecUpdatePinnedUnits(Units selectedUnits)
	{
		// Returns early when the unit is absent from the inherited `_pinnedUnits` or is a
		// quick-access unit. Only a unit that passes both checks is pinned here.
		if (!_pinnedUnits.Any((EnumUIItem<Units> u) => u.ToEnum().Equals(selectedUnits)) || (_quickAccessUnits != null && _quickAccessUnits.Contains(selectedUnits)))
		{
			return;
		}
		EnumUIItem<Units> enumUIItem = _allUnits.FirstOrDefault((EnumUIItem<Units> u) => u.ToEnum().Equals(selectedUnits));
		if (enumUIItem != null)
		{
			_preventSelectUnits = true;
			if (_secotherUnitsPinned)
			{
				// Slot 0 is replaced rather than a new item inserted, so the list never holds more
				// than one extra unit.
				_secpinnedUnits[0] = enumUIItem;
			}
			else
			{
				_secpinnedUnits.Insert(0, enumUIItem);
			}
			_secotherUnitsPinned = true;
			_preventSelectUnits = false;
		}
	}

	private void BuildPinnedUnits()
	{
		_preventSelectUnits = true;
		// The extra pinned unit survives a rebuild only while `_secotherUnitsPinned` is true. It
		// is put back at index 0.
		EnumUIItem<Units> enumUIItem = (_secotherUnitsPinned ? _secpinnedUnits.FirstOrDefault() : null);
		_secpinnedUnits.Clear();
		if (enumUIItem != null)
		{
			_secpinnedUnits.Add(enumUIItem);
		}
		IEnumerable<Units> unitsRange = QuickAccessUnits;
		// Items follow the order of `_allUnits`, not of `QuickAccessUnits`. A null
		// `QuickAccessUnits` leaves only the preserved extra item.
		foreach (EnumUIItem<Units> pinnedUnit in _allUnits.Where((EnumUIItem<Units> u) => unitsRange != null && unitsRange.Contains(u.ToEnum())))
		{
			_secpinnedUnits.Add(pinnedUnit);
		}
		_preventSelectUnits = false;
	}
}
