/*
 * Holds an optional area value with a unit, a minimum, a maximum, a step interval and a number
 * format. A change notification is raised only when a setter actually changes something. Setting
 * the value or the unit rewrites the stored text as the value, a separator and the unit, or as
 * null when there is no value. Value hides any stored number at or below Minimum.
 * UpdateUnitsFromSpatialReference picks the offered units from a spatial reference, but unit
 * changes are blocked whenever IsEnabled is false.
 */
using System;
using System.Collections.Generic;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A numeric parameter whose value is given in <see cref="XtAreaUnits" />.
/// </summary>
public sealed class NumericParameter : ToolParameter2, IMultiValueParameter<XtAreaUnits>, IValueIsDefined, IRangeParameter, IParameter, IParameterEvents, IDisposable
{
	private double _minimum;

	private string _numericFormat;

	private double? _value;

	private XtAreaUnits _units;

	private double _maximum = double.MaxValue;

	private double _interval = 1.0;

	private bool _isEnabled = true;

	private IEnumerable<XtAreaUnits> _availableUnits = UnitCatalog.DefaultAreaUnits;

	public NumericParameter(string name, string displayName, ParameterType parameterType = ParameterType.Required, ParameterDirection direction = ParameterDirection.Input)
		: base(name, displayName, parameterType, direction)
	{
	}

	/// <summary>
	/// The stored value of the parameter.
	/// </summary>
	public double? OptionalValue
	{
		get
		{
			return _value;
		}
		set
		{
			// Nullable.Equals treats two nulls as equal and a null against a number as unequal, so
			// only real changes reach the writer and the notifiers.
			if (Nullable.Equals(_value, value))
			{
				return;
			}
			_value = value;
			// The text takes its unit from CurrentAreaUnits, so it always matches the selected
			// unit. Clearing the value stores null text rather than an empty string.
			DatasetWriter.SetValueText(this, _value.HasValue ? $"{_value}{StringResourceDecoder.Decrypt("", 62515)}{CurrentAreaUnits}" : null);
			ChangeNotifier2.RaisePropertyChanged(this, NumericPropertyNames.OptionalValueProperty);
			ChangeNotifier2.RaisePropertyChanged(this, NumericPropertyNames.Value);
		}
	}

	/// <summary>
	/// Indicates whether the units can be changed.
	/// </summary>
	public bool IsEnabled
	{
		get
		{
			return _isEnabled;
		}
		set
		{
			if (_isEnabled == value)
			{
				return;
			}
			_isEnabled = value;
			ChangeNotifier2.RaisePropertyChanged(this, NumericPropertyNames.IsEnabledProperty);
		}
	}

	/// <summary>
	/// The units of the value.
	/// </summary>
	public XtAreaUnits AreaUnits
	{
		get
		{
			return _units;
		}
		set
		{
			if (_units == value)
			{
				return;
			}
			// When IsEnabled is false, every unit change is dropped silently, including the
			// assignments made by UpdateUnitsFromSpatialReference.
			if (!IsEnabled)
			{
				return;
			}
			_units = value;
			// Only the stored text is rewritten here; no Value or OptionalValue notification is
			// raised for a unit change.
			DatasetWriter.SetValueText(this, OptionalValue.HasValue ? $"{OptionalValue}{StringResourceDecoder.Decrypt("", 61389)}{_units}" : null);
			ChangeNotifier2.RaisePropertyChanged(this, NumericPropertyNames.AreaUnitsProperty);
		}
	}

	/// <summary>
	/// The current units of the value.
	/// </summary>
	public XtAreaUnits CurrentAreaUnits => AreaUnits;

	/// <summary>
	/// The available area units.
	/// </summary>
	public IEnumerable<XtAreaUnits> AvailableUnits
	{
		get
		{
			// If null is assigned, the next read puts the default units back, so reads return the
			// default list instead of null.
			return _availableUnits ?? (_availableUnits = UnitCatalog.DefaultAreaUnits);
		}
		set
		{
			if (!StaticInstanceHolder266.AreEqual(_availableUnits, value))
			{
				_availableUnits = value;
				ChangeNotifier2.RaisePropertyChanged(this, NumericPropertyNames.AvailableUnitsProperty);
			}
		}
	}

	public override string DisplayValue => throw InstanceHolder2667.CreateException();

	/// <summary>
	/// The minimum value.
	/// </summary>
	public double Minimum
	{
		get
		{
			return _minimum;
		}
		set
		{
			// Changing Minimum does not touch the stored value and does not raise a Value
			// notification, even though the result of the Value getter depends on Minimum.
			if (value != _minimum)
			{
				_minimum = value;
				ChangeNotifier2.RaisePropertyChanged(this, PropertyNames2.NumericProperties.Minimum);
			}
		}
	}

	/// <summary>
	/// The maximum value.
	/// </summary>
	public double Maximum
	{
		get
		{
			return _maximum;
		}
		set
		{
			if (value != _maximum)
			{
				_maximum = value;
				ChangeNotifier2.RaisePropertyChanged(this, PropertyNames2.NumericProperties.Maximum);
			}
		}
	}

	public double Interval
	{
		get
		{
			return _interval;
		}
		set
		{
			if (_interval != value)
			{
				_interval = value;
				ChangeNotifier2.RaisePropertyChanged(this, PropertyNames2.NumericProperties.Interval);
			}
		}
	}

	public string NumericFormat
	{
		get
		{
			return _numericFormat;
		}
		set
		{
			if (!(_numericFormat == value))
			{
				_numericFormat = value;
				ChangeNotifier2.RaisePropertyChanged(this, PropertyNames2.NumericProperties.NumericFormat);
				ChangeNotifier2.RaisePropertyChanged(this, PropertyNames2.Parameter.ValueAsText);
				ChangeNotifier2.RaisePropertyChanged(this, PropertyNames2.Parameter.DisplayValue);
			}
		}
	}

	/// <summary>
	/// The value of the parameter, or null if it does not exceed the minimum.
	/// </summary>
	public double? Value
	{
		get
		{
			double? value = OptionalValue;
			double minimum = Minimum;
			// With Minimum at 0, a stored 0 or -3 returns null, 2.5 returns 2.5, and null stays
			// null. The HasValue check stops a null from being compared as 0.
			if (value.GetValueOrDefault() <= minimum && value.HasValue)
			{
				return null;
			}
			return value;
		}
		set
		{
			// The setter goes straight to OptionalValue, so a number at or below Minimum is still
			// stored and written to text even though reading Value then returns null.
			OptionalValue = value;
		}
	}

	/// <summary>
	/// The multi-value interface is mapped onto the unit selection: IsMultiValue is the enabled
	/// state, FirstValue is the chosen unit and Values are the offered units.
	/// </summary>
	bool IMultiValueParameter<XtAreaUnits>.IsMultiValue => IsEnabled;

	XtAreaUnits IMultiValueParameter<XtAreaUnits>.FirstValue => AreaUnits;

	IEnumerable<XtAreaUnits> IMultiValueParameter<XtAreaUnits>.Values => AvailableUnits;

	public void UpdateUnitsFromSpatialReference(SpatialReference spatialReference)
	{
		// A known reference that has an area unit offers the full catalog and sets an unset unit
		// to square meters. Any other reference offers the default units and sets the unit to
		// unknown.
		if (!InstanceHolder05713.IsUnknown(spatialReference) && InstanceHolder05813.GetAreaUnit(spatialReference) != null)
		{
			AvailableUnits = UnitCatalog.AreaUnits;
			if (AreaUnits == default(XtAreaUnits))
			{
				AreaUnits = XtAreaUnits.SquareMeters;
			}
			return;
		}
		AvailableUnits = UnitCatalog.DefaultAreaUnits;
		AreaUnits = XtAreaUnits.UnknownAreaUnits;
	}

	public static class NumericPropertyNames
	{
		public static readonly string OptionalValueProperty;

		public static readonly string IsEnabledProperty;

		public static readonly string AreaUnitsProperty;

		public static readonly string AvailableUnitsProperty;

		public static readonly string Value;
	}
}
