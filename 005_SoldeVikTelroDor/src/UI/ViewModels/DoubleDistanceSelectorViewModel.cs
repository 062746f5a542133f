/*
 * Backs a two-value distance selector: the inherited members drive the primary (minimum)
 * parameter, and the members prefixed Sec and ValueMax drive the secondary (maximum) parameter.
 * Setting SelectedUnits also pushes the same unit into the secondary side, so both values keep one
 * unit unless the secondary is set on its own. Each side has a pinned-units list that holds at
 * most one extra unit at index 0, followed by the quick-access units. The guard flag
 * _preventSelectUnits is raised while those lists are rebuilt, so unit setters reached during the
 * rebuild do nothing. Change handlers for the parameters refresh the pinned lists, narrow the unit
 * filter and relay Sec-prefixed notifications.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Common;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class DoubleDistanceSelectorViewModel : MeasureSelectorViewModel<Units>
    {
        private readonly EnumValueParameter<Units> _enumValueParameterMax;
        private readonly EnumValueParameter<Units> _enumValueParameterMin;
        private readonly LinearUnitParameter _lengthValueParameterMax;
        private readonly LinearUnitParameter _lengthValueParameterMin;
        /// <summary>
        /// Numeric side of the secondary parameter; when null, ValueMax reads as 0 and ignores
        /// writes.
        /// </summary>
        private readonly IRangeParameter _secnumericParameter;
        private readonly IParameter SecondaryParameter;
        private bool _secIsOtherUnitsPopupOpen;
        /// <summary>
        /// True once a unit outside the quick-access set occupies index 0 of _secpinnedUnits;
        /// SecUpdatePinnedUnits and BuildPinnedUnits use it to know whether that slot exists.
        /// </summary>
        private bool _secotherUnitsPinned;
        private ObservableCollection<EnumUIItem<Units>> _secpinnedUnits;
        private EnumUIItem<Units> _secSelectedItem;

        /// <summary>
        /// Mirrors a primary unit change onto the secondary side, but only while the primary popup
        /// is closed, so browsing that popup does not move the secondary unit.
        /// </summary>
        private void DoubleDistanceControlViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(MeasureSelectorViewModel<Units>.SelectedUnits))
            {
                if (!IsOtherUnitsPopupOpen)
                {
                    SecUpdatePinnedUnits(SelectedUnits);
                    SecSelectedItem = SelectedItem;
                    SecChangeSelectedUnits(SelectedUnits);
                }
            }
        }

        /// <summary>
        /// Handler for picking an item from the secondary popup: applies its unit and then closes
        /// the popup.
        /// </summary>
        private void SecSelectItem(object x)
        {
            SecChangeSelectedUnits(((EnumUIItem<Units>)x).RealValue);
            SecIsOtherUnitsPopupOpen = false;
        }

        private static readonly Units[] _defaultQuickAccessAngularUnits = new[] { Units.Degree, Units.Radian };
        private static readonly Units[] _defaultQuickAccessUnits = new[] { Units.Kilometers, Units.Miles };

        public string MaxTooltip { get { return SecondaryParameter.Tooltip; } }
        public string MinTooltip { get { return _parameter.Tooltip; } }

        /// <summary>
        /// Opening the popup first reselects the item matching the current secondary unit, so the
        /// list highlights the unit in use; if no item matches, the selection becomes null.
        /// </summary>
        public bool SecIsOtherUnitsPopupOpen
        {
            get { return _secIsOtherUnitsPopupOpen; }
            set
            {
                if (value == _secIsOtherUnitsPopupOpen)
                {
                    return;
                }
                if (value)
                {
                    var selectedItem = AllUnits.FirstOrDefault(i => i.RealValue.Equals(SecSelectedUnits));
                    SecSelectedItem = selectedItem;
                }
                OnPropertyChanging(() => SecIsOtherUnitsPopupOpen);
                _secIsOtherUnitsPopupOpen = value;
                OnPropertyChanged(nameof(SecIsOtherUnitsPopupOpen));
            }
        }

        public IParameter SecParameter
        {
            get { return SecondaryParameter; }
        }

        public ObservableCollection<EnumUIItem<Units>> SecPinnedUnits
        {
            get { return _secpinnedUnits; }
        }

        public EnumUIItem<Units> SecSelectedItem
        {
            get { return _secSelectedItem; }
            set
            {
                if (value == _secSelectedItem)
                {
                    return;
                }                
                OnPropertyChanging(() => SecSelectedItem);
                _secSelectedItem = value;
                OnPropertyChanged(nameof(SecSelectedItem));
            }
        }

        /// <summary>
        /// Reads and writes the unit straight through SecUnitsFromParameter; the setter does
        /// nothing while the pinned lists are being rebuilt.
        /// </summary>
        public Units SecSelectedUnits
        {
            get { return SecUnitsFromParameter; }
            set
            {
                if (_preventSelectUnits)
                {
                    return;
                }
                // Pins the unit before storing it, so the matching item already exists in
                // SecPinnedUnits when SecSelectedItem is assigned at the end.
                SecUpdatePinnedUnits(value);
                OnPropertyChanging(() => SecSelectedUnits);
                SecUnitsFromParameter = value;
                OnPropertyChanged(() => SecSelectedUnits);
                OnValueChanged();
                SecSelectedItem = AllUnits.FirstOrDefault(u => u.RealValue.Equals(value));
            }
        }

        public ICommand SecSelectItemByEnterOrMouseLeftButtonCommand { get; }

        public Units SelectedUnits
        {
            get { return UnitsFromParameter; }
            // The secondary unit is changed before the guard is checked, so during a pinned-list
            // rebuild the secondary still raises SecSelectedUnits and value-changed notifications
            // even though the primary write is skipped.
            set
            {
                var newValue = value;
                SecChangeSelectedUnits(newValue);
                if (_preventSelectUnits)
                {
                    return;
                }
                UpdatePinnedUnits(newValue);
                OnPropertyChanging(nameof(SelectedUnits));
                UnitsFromParameter = newValue;
                OnPropertyChanged(nameof(SelectedUnits));
                OnValueChanged();
                var selectedItem = AllUnits.FirstOrDefault(i => i.RealValue.Equals(newValue));
                SelectedItem = selectedItem;
            }
        }

        public double? ValueMax
        {
            // A null secondary numeric parameter yields 0, not null, so SecondaryComplete counts
            // it as having a value.
            get { return _secnumericParameter != null ? _secnumericParameter.ToUserValue() : 0; }
            set
            {
                // Writing the current value again is ignored, which avoids a redundant
                // value-changed cycle.
                if (_secnumericParameter == null || (_secnumericParameter.ToUserValue() == value))
                {
                    return;
                }
                OnPropertyChanging(() => ValueMax);
                _secnumericParameter.FromUserValue(value);
                OnPropertyChanged(nameof(ValueMax));
                OnValueChanged();
            }
        }

        /// <summary>
        /// Validates the primary and then the secondary parameter, both only when the control is
        /// enabled and validation is on; any exception is caught and dropped, and one thrown by the
        /// primary also skips the secondary.
        /// </summary>
        protected override async Task ValidateValue()
        {
            try
            {
                if (IsEnabled && IsValidationEnabled)
                {
                    await ((ToolParameter2)Parameter).ValidateAsync();
                }
                if (IsEnabled && IsValidationEnabled)
                {
                    await ((ToolParameter2)SecParameter).ValidateAsync();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Unlike a bare SecSelectedUnits assignment, this always raises the change notification
        /// and OnValueChanged, even when the guarded setter returns early.
        /// </summary>
        private void SecChangeSelectedUnits(Units unit)
        {
            SecSelectedUnits = unit;
            OnPropertyChanged(nameof(SecSelectedUnits));
            OnValueChanged();
        }

        public override bool Complete
        {
            get { return PrimaryComplete && SecondaryComplete; }
        }

        /// <summary>
        /// Optional parameters are complete with no value; any other type needs Value to be
        /// non-null.
        /// </summary>
        public bool PrimaryComplete
        {
            get
            {
                return Parameter.ParameterType switch
                {
                    ParameterType.Optional => true,
                    _ => Value.HasValue,
                };
            }
        }

        public bool SecondaryComplete
        {
            get
            {
                return SecondaryParameter.ParameterType switch
                {
                    ParameterType.Optional => true,
                    _ => ValueMax.HasValue,
                };
            }
        }

        /// <summary>
        /// Unit and value visibility depend only on the primary (minimum) parameter fields.
        /// </summary>
        protected override bool CanShowUnits => _lengthValueParameterMin != null || _enumValueParameterMin != null;
        protected override bool CanShowValue => _lengthValueParameterMin != null;

        /// <summary>
        /// Clears the extra pinned slot, reinitialises units and seeds the secondary unit from the
        /// primary one, then announces all secondary-bound properties, including the string-named
        /// validation and edit-mode ones.
        /// </summary>
        private void SecInitialize()
        {
            _secotherUnitsPinned = false;
            InitializeUnits();
            SecSelectedUnits = UnitsFromParameter;
            OnPropertiesChanged(new[] { nameof(SecParameter), nameof(SecSelectedUnits), nameof(SecPinnedUnits), nameof(ValueMax), "SecValidationResult", "SecActiveEditMode" });
        }

        /// <summary>
        /// Stores the secondary parameter's validation result under the key SecValidationResult,
        /// separate from the primary's errors.
        /// </summary>
        private void SecParameterValidated(IParameter parameter, IMessageLog validationResult)
        {
            ValidateProperty("SecValidationResult", validationResult, true);
        }

        /// <summary>
        /// Puts the given unit into slot 0 of the secondary pinned list. It does nothing if the
        /// unit is invalid, is already a quick-access unit, or has no item in _allUnits. The first
        /// call inserts and later calls overwrite, so the list never gains more than one extra
        /// entry.
        /// </summary>
        private void SecUpdatePinnedUnits(Units selectedUnits)
        {
            if (!IsValidUnits(selectedUnits))
            {
                return;
            }
            if (_quickAccessUnits != null && _quickAccessUnits.Contains(selectedUnits))
            {
                return;
            }
            var selectedItem = _allUnits.FirstOrDefault(u => u.RealValue.Equals(selectedUnits));
            if (selectedItem == null)
            {
                return;
            }
            // Raised while the collection changes, so bound selection updates that reach the unit
            // setters are ignored.
            _preventSelectUnits = true;
            if (!_secotherUnitsPinned)
            {
                _secpinnedUnits.Insert(0, selectedItem);
                _secotherUnitsPinned = true;
            }
            else
            {
                _secpinnedUnits[0] = selectedItem;
            }
            _preventSelectUnits = false;
        }

        /// <summary>
        /// The getter decides by the runtime type of SecondaryParameter. The setter writes to the
        /// typed max fields and prefers the linear one when both are set; if neither is set, the
        /// write is lost.
        /// </summary>
        private Units SecUnitsFromParameter
        {
            get
            {
                return SecondaryParameter switch
                {
                    LinearUnitParameter param => param.ToUserLengthUnit(),
                    EnumValueParameter<Units> param => param.Value,
                    _ => Units.Unknown,
                };
            }
            set
            {
                if (_lengthValueParameterMax != null)
                {
                    _lengthValueParameterMax.FromUserLengthUnit(value);
                }
                else if (_enumValueParameterMax != null)
                {
                    _enumValueParameterMax.FromUserValue(value);
                }
            }
        }

        /// <summary>
        /// Units offered for the primary parameter; any other parameter type yields null.
        /// </summary>
        protected override IEnumerable<Units> UnitsDomain
        {
            get
            {
                return _parameter switch
                {
                    LinearUnitParameter param => param.ToUserUnitDomain(),
                    EnumValueParameter<Units> param => param.Values,
                    _ => null,
                };
            }
        }

        protected override Units UnitsFromParameter
        {
            get
            {
                return _parameter switch
                {
                    LinearUnitParameter param => param.ToUserLengthUnit(),
                    EnumValueParameter<Units> param => param.Value,
                    _ => Units.Unknown,
                };
            }
            set
            {
                if (_lengthValueParameterMin != null)
                {
                    _lengthValueParameterMin.FromUserLengthUnit(value);
                }
                else if (_enumValueParameterMin != null)
                {
                    _enumValueParameterMin.FromUserValue(value);
                }
            }
        }

        /// <summary>
        /// A Value change (or an empty name, meaning all properties) re-pins the current unit; a
        /// change of the allowed Values rebuilds the unit list and the pinned list.
        /// </summary>
        private void _enumMaxValueParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == EnumValueParameter<Units>.ExpressionPropertyNames.Value || string.IsNullOrEmpty(e.PropertyName))
            {
                SecUpdatePinnedUnits(_enumValueParameterMax.Value);
            }
            else if (e.PropertyName == EnumValueParameter<Units>.ExpressionPropertyNames.Values)
            {
                RefreshAllUnits();
                BuildPinnedUnits();
            }
        }

        private void _enumValueParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == EnumValueParameter<Units>.ExpressionPropertyNames.Value || string.IsNullOrEmpty(e.PropertyName))
            {
                UpdatePinnedUnits(_enumValueParameterMin.Value);
            }
            else if (e.PropertyName == EnumValueParameter<Units>.ExpressionPropertyNames.Values)
            {
                RefreshAllUnits();
                BuildPinnedUnits();
            }
        }

        /// <summary>
        /// On an AvailableUnits change the decision uses the last unit in the domain, so an empty
        /// domain makes Last throw. For example, a last unit of 9102 keeps units 9101–9105, 0 and
        /// Microradian, with Degree and Radian as quick access. A last unit of 5 keeps units up to
        /// 12, with Kilometers and Miles. A last unit between 13 and 9100 leaves the filter
        /// unchanged.
        /// </summary>
        private void _lengthMaxValueParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Parameter.Value) || string.IsNullOrEmpty(e.PropertyName))
            {
                SecUpdatePinnedUnits(_lengthValueParameterMax.ToUserLengthUnit());
            }
            if (e.PropertyName == LinearUnitParameter.PropertyNames2.AvailableUnitsProperty)
            {
                var defUnits = _lengthValueParameterMax.ToUserUnitDomain().Last();
                if ((int)defUnits <= 12)
                {
                    FilterUnits(x => (int)x <= 12);
                    QuickAccessUnits = _defaultQuickAccessUnits;
                    BuildPinnedUnits();
                }
                else if ((int)defUnits >= 9101)
                {
                    FilterUnits(x => ((int)x >= 9101 && (int)x <= 9105) || (int)x == 0 || x == Units.Microradian);
                    QuickAccessUnits = _defaultQuickAccessAngularUnits;
                    BuildPinnedUnits();
                }
            }
        }

        /// <summary>
        /// Same flow as the max handler, driven by the primary linear parameter and its pinned
        /// list.
        /// </summary>
        private void _lengthValueParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Parameter.Value) || string.IsNullOrEmpty(e.PropertyName))
            {
                UpdatePinnedUnits(_lengthValueParameterMin.ToUserLengthUnit());
            }
            if (e.PropertyName == LinearUnitParameter.PropertyNames2.AvailableUnitsProperty)
            {
                var defUnits = _lengthValueParameterMin.ToUserUnitDomain().Last();
                if ((int)defUnits <= 12)
                {
                    FilterUnits(x => (int)x <= 12);
                    QuickAccessUnits = _defaultQuickAccessUnits;
                    BuildPinnedUnits();
                }
                else if ((int)defUnits >= 9101)
                {
                    FilterUnits(x => ((int)x >= 9101 && (int)x <= 9105) || (int)x == 0 || x == Units.Microradian);
                    QuickAccessUnits = _defaultQuickAccessAngularUnits;
                    BuildPinnedUnits();
                }
            }
        }

        /// <summary>
        /// Rebuilds the secondary pinned list: the pinned extra unit, if any, stays first, and then
        /// the quick-access units follow in _allUnits order. With no quick-access units, only the
        /// extra unit remains.
        /// </summary>
        private void BuildPinnedUnits()
        {
            _preventSelectUnits = true;
            // The extra item is read before Clear, otherwise it would be lost.
            var otherUnits = _secotherUnitsPinned ? _secpinnedUnits.FirstOrDefault() : null;
            _secpinnedUnits.Clear();
            if (otherUnits != null)
            {
                _secpinnedUnits.Add(otherUnits);
            }
            var quickAccessUnits = QuickAccessUnits;
            foreach (var item in _allUnits.Where(u => quickAccessUnits != null && quickAccessUnits.Contains(u.RealValue)))
            {
                _secpinnedUnits.Add(item);
            }
            _preventSelectUnits = false;
        }

        private void ClearErrors(string propertyName)
        {
            _validationErrors.Remove(propertyName);
        }

        /// <summary>
        /// Relays secondary parameter changes as Sec-prefixed notifications; an empty property name
        /// is treated as all properties changed, so every relay fires.
        /// </summary>
        private void MeasureControlViewModelMax_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName) ||
                e.PropertyName == PropertyNames2.Parameter.Enabled)
            {
                OnPropertyChanged("SecIsEnabled");
            }

            if (string.IsNullOrEmpty(e.PropertyName) ||
                e.PropertyName == PropertyNames2.NumericProperties.Value)
            {
                // SecondaryComplete is announced with ValueMax because it is computed from it.
                OnPropertiesChanged(new[] { nameof(ValueMax), nameof(SecondaryComplete) });
            }

            if (string.IsNullOrEmpty(e.PropertyName) ||
                e.PropertyName == PropertyNames2.NumericProperties.Interval)
            {
                OnPropertyChanged("SecInterval");
            }

            if (string.IsNullOrEmpty(e.PropertyName) ||
                e.PropertyName == PropertyNames2.NumericProperties.Minimum)
            {
                OnPropertyChanged("SecMinimum");
            }

            if (string.IsNullOrEmpty(e.PropertyName) ||
                e.PropertyName == PropertyNames2.NumericProperties.Maximum)
            {
                OnPropertyChanged("SecMaximum");
            }

            var enumValueParameter = SecondaryParameter as EnumValueParameter<Units>;
            if (enumValueParameter != null &&
                e.PropertyName == EnumValueParameter<Units>.ExpressionPropertyNames.Values)
            {
                // When the secondary enum's allowed values change, the unit filter is narrowed to
                // those values.
                FilterUnits(u => enumValueParameter.Values.Contains(u));
            }
        }
    }
}
