/*
 * A generic view model that binds a tool parameter's numeric value and its unit of measure to a
 * control. The constructor casts the parameter to its numeric and measure interfaces and
 * subscribes to its property-change, dependent-parameter and validation events; each forwarded
 * change is re-raised under this class's own property names. Units reach the view two ways:
 * AllUnits lists every enum value that passes UnitsFilter and UnitsDomain, sorted by display name,
 * and PinnedUnits holds the quick-access units plus at most one other unit the user chose, kept at
 * index 0. Choosing a unit updates the pinned list, starts validation and writes the unit through
 * the abstract UnitsFromParameter.
 */
#region

using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Mapping;
using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.Validation;

#endregion

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public abstract partial class MeasureControlViewModel<TEnum> : ControlViewModelBase
        where TEnum : struct
    {
        protected readonly IToolParameter                        _parameter;
        private readonly   INumericParameter                     _numericParameter;
        private readonly   IMeasureParameter<TEnum>              _measureParameter;
        /// <summary>
        /// Held as a hash set once assigned through QuickAccessUnits, so membership checks are
        /// cheap; null means no quick-access units.
        /// </summary>
        protected          IEnumerable<TEnum>                    _quickAccessUnits;
        private            Predicate<TEnum>                      _unitsFilter;
        /// <summary>
        /// True when slot 0 of _pinnedUnits holds a user-chosen unit that is not a quick-access
        /// unit, so the next such choice replaces that slot instead of adding another.
        /// </summary>
        private            bool                                  _otherUnitsPinned;
        private            string                                _label;
        private            string                                _tooltip;
        private            string                                _watermark;
        private            bool                                  _hideUpDownButtons;
        /// <summary>
        /// While true, the SelectedUnits setter returns at once, so writes that arrive while the
        /// pinned collection is being changed are ignored.
        /// </summary>
        protected          bool                                  _preventSelectUnits;
        /// <summary>
        /// Every wrapped enum value, unfiltered; AllUnits and the pinned list both draw their item
        /// instances from here.
        /// </summary>
        protected readonly List<EnumUIItem<TEnum>>               _allUnits = EnumUIItem<TEnum>.Wrap().ToList();
        private            ObservableCollection<EnumUIItem<TEnum>> _pinnedUnits = new ObservableCollection<EnumUIItem<TEnum>>();
        private            bool                                  _showLabel       = true;
        private            bool                                  _showValue       = true;
        private            bool                                  _showUnits       = true;
        private            bool                                  _showSlider      = true;
        private            bool                                  _showOtherUnits  = true;
        private            bool                                  _isOtherUnitsPopupOpen;
        private            EnumUIItem<TEnum>                     _selectedItem;

        protected MeasureControlViewModel(IToolParameter parameter, IEnumerable<TEnum> quickAccessUnits, Predicate<TEnum> unitsFilter)
        {
            _parameter = parameter ?? throw new ArgumentNullException(nameof(parameter));
            _numericParameter = _parameter as INumericParameter;
            _measureParameter = _parameter as IMeasureParameter<TEnum>;
            _unitsFilter      = unitsFilter;
            _label            = parameter.Label;
            // The QuickAccessUnits setter calls Initialize while the constructor is still running,
            // after _unitsFilter is set but before the event handlers below are attached.
            QuickAccessUnits  = quickAccessUnits;
            // The command argument must be an EnumUIItem<TEnum>, or the cast throws; choosing an
            // item applies its unit and closes the popup.
            SelectItemByEnterOrMouseLeftButtonCommand = new DelegateCommand(x =>
            {
                var xe = ((EnumUIItem<TEnum>)x);
                SelectedUnits          = xe.RealValue;
                IsOtherUnitsPopupOpen = false;
            });
            ((System.ComponentModel.INotifyPropertyChanged)_parameter).PropertyChanged += MeasureControlViewModel_PropertyChanged;
            _parameter.DependentParameterChanged += MeasureControlViewModel_DependentParameterChanged;
            ((ToolParameter2)_parameter).Validated += ParameterValidated;
        }

        private void ParameterValidated(IToolParameter parameter, IValidationResult validationResult)
        {
            // Value is re-raised with force and the validation result, so the view gets a
            // notification after every validation even when the number itself did not change.
            OnPropertyChanged(nameof(Value), validationResult, force: true);
        }

#pragma warning disable AvoidAsyncVoid
        /// <summary>
        /// Fires when a parameter this one depends on changes, so the current value is checked
        /// again against its new context.
        /// </summary>
        protected async void MeasureControlViewModel_DependentParameterChanged(IToolParameter parameter)
#pragma warning restore AvoidAsyncVoid
#pragma warning disable RCS1046
        {
            await ValidateValue();
        }
#pragma warning restore RCS1046

        protected void MeasureControlViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            string propertyName = e.PropertyName;
            // A null or empty property name means every property of the parameter may have
            // changed, so all forwarded view-model properties are raised together.
            if (string.IsNullOrEmpty(propertyName))
            {
                OnPropertyChanged(
                    nameof(Enabled),
                    nameof(Value),
                    nameof(ShowOtherUnits),
                    nameof(NumericFormat),
                    nameof(Minimum),
                    nameof(Maximum),
                    nameof(EnableUnits));
                return;
            }
            if (string.Compare(propertyName, nameof(ToolParameter2.IsEnabled)) == 0)
            {
                OnPropertyChanged(nameof(Enabled));
                return;
            }
            if (string.Compare(propertyName, nameof(Value)) == 0)
            {
                OnPropertyChanged(nameof(Value), nameof(ShowOtherUnits));
                return;
            }
            if (string.Compare(propertyName, nameof(LengthValueParameter.NumericFormat)) == 0)
            {
                OnPropertyChanged(nameof(NumericFormat));
                return;
            }
            if (string.Compare(propertyName, nameof(Minimum)) == 0)
            {
                OnPropertyChanged(nameof(Minimum));
                return;
            }
            if (string.Compare(propertyName, nameof(Maximum)) == 0)
            {
                OnPropertyChanged(nameof(Maximum));
                return;
            }
            if (string.Compare(propertyName, LengthValueParameter.PropertyNames.CanAlterUnits) == 0)
            {
                OnPropertyChanged(nameof(EnableUnits));
                return;
            }
            // When an enum parameter's allowed values change, the filter is replaced by a
            // membership test on those values; the UnitsFilter setter then re-initializes and
            // raises AllUnits.
            if (string.Compare(propertyName, EnumValueParameter<TEnum>.PropertyNames.Values) == 0
             && _parameter is EnumValueParameter<TEnum> enumParam)
            {
                UnitsFilter = u => enumParam.Values.Contains(u);
            }
        }

        public ICommand SelectItemByEnterOrMouseLeftButtonCommand { get; }

        public bool IsOtherUnitsPopupOpen
        {
            get { return _isOtherUnitsPopupOpen; }
            set
            {
                if (value == _isOtherUnitsPopupOpen)
                    return;
                // On opening, the item matching the current units is highlighted; it is null when
                // the current unit is filtered out of AllUnits.
                if (value)
                {
                    var lastUnit = AllUnits.FirstOrDefault(i => i.RealValue.Equals(SelectedUnits));
                    SelectedItem = lastUnit;
                }
                OnPropertyChanging(nameof(IsOtherUnitsPopupOpen));
                _isOtherUnitsPopupOpen = value;
                OnPropertyChanged();
            }
        }

        public string Tooltip
        {
            // An empty override falls back to the parameter's description. The setter compares
            // against this effective value, so assigning the text the parameter already supplies
            // raises no change.
            get { return string.IsNullOrEmpty(_tooltip) ? _parameter.Description : _tooltip; }
            set
            {
                if (!string.Equals(value, Tooltip))
                {
                    OnPropertyChanging(nameof(Tooltip));
                    _tooltip = value;
                    OnPropertyChanged(nameof(Tooltip));
                }
            }
        }

        public string Watermark
        {
            get { return string.IsNullOrEmpty(_watermark) ? _parameter.Watermark : _watermark; }
            set
            {
                if (!string.Equals(value, Watermark))
                {
                    OnPropertyChanging(nameof(Watermark));
                    _watermark = value;
                    OnPropertyChanged(nameof(Watermark));
                }
            }
        }

        public bool Enabled => _parameter.IsEnabled;

        public IToolParameter Parameter => _parameter;

        /// <summary>
        /// Changing this raises no property notification, so it only takes effect if set before the
        /// view reads it.
        /// </summary>
        public bool HideUpDownButtons
        {
            get { return _hideUpDownButtons; }
            set { _hideUpDownButtons = value; }
        }

        public string Label
        {
            get { return string.IsNullOrEmpty(_label) ? _parameter.Label : _label; }
            set
            {
                if (!string.Equals(value, Label))
                {
                    OnPropertyChanging(nameof(Label));
                    _label = value;
                    OnPropertyChanged(nameof(Label));
                }
            }
        }

        public bool ShowLabel
        {
            get { return _showLabel; }
            set
            {
                if (value != _showLabel)
                {
                    OnPropertyChanging(nameof(ShowLabel));
                    _showLabel = value;
                    OnPropertyChanged();
                }
            }
        }

        public bool ShowValue
        {
            // Shown only when the flag is set and there is either a numeric parameter or the
            // subclass reports CanShowValue.
            get { return _showValue && (_numericParameter != null || CanShowValue); }
            set
            {
                if (value != _showValue)
                {
                    OnPropertyChanging(nameof(ShowValue));
                    _showValue = value;
                    OnPropertyChanged();
                }
            }
        }

        public bool ShowUnits
        {
            get { return _showUnits && CanShowUnits; }
            set
            {
                if (value != _showUnits)
                {
                    OnPropertyChanging(nameof(ShowUnits));
                    _showUnits = value;
                    OnPropertyChanged();
                }
            }
        }

        public bool ShowSlider
        {
            // Both values act as "no upper bound". With no numeric parameter Maximum is
            // double.MaxValue, so the slider stays hidden; a numeric maximum of 2147483647 hides
            // it too.
            get => _showSlider && Maximum != double.MaxValue && Maximum != int.MaxValue;
            set
            {
                if (value != _showSlider)
                {
                    OnPropertyChanging(nameof(ShowSlider));
                    _showSlider = value;
                    OnPropertyChanged();
                }
            }
        }

        public bool ShowOtherUnits
        {
            get
            {
                var pinnedUnits = PinnedUnits.Select(u => u.RealValue);
                var allUnits    = AllUnits.Select(u => u.RealValue).ToList();
                var units       = _showOtherUnits;
                // With the flag off, or one unit or none after filtering, there is nothing else to
                // offer.
                if (!units || allUnits.Count <= 1)
                {
                    return false;
                }
                if (pinnedUnits == null)
                {
                    return true;
                }
                // Offered only while some filtered unit is not pinned; e.g. three filtered units
                // that are all pinned give false.
                return allUnits.Except(pinnedUnits).Any();
            }
            set
            {
                if (value != _showOtherUnits)
                {
                    OnPropertyChanging(nameof(ShowOtherUnits));
                    _showOtherUnits = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Each read builds a new collection from _allUnits, keeping units that pass FilterUnits
        /// and sorting them by display name, case-insensitively in the current culture; the items
        /// themselves are the shared instances from _allUnits.
        /// </summary>
        public ObservableCollection<EnumUIItem<TEnum>> AllUnits
        {
            get
            {
                var filteredUnits = _allUnits.Where(u => FilterUnits(u.RealValue));
                var allUnits = filteredUnits.ToList();
                allUnits.Sort(CompareUnits);
                return new ObservableCollection<EnumUIItem<TEnum>>(allUnits);
            }
        }

        public EnumUIItem<TEnum> SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                // Items are compared by reference, which works because every item comes from
                // _allUnits.
                if (value != _selectedItem)
                {
                    OnPropertyChanging(() => SelectedItem);
                    _selectedItem = value;
                    OnPropertyChanged(() => SelectedItem);
                }
            }
        }

        public double Maximum
        {
            // Without a numeric parameter the bounds fall back to the full double range, and the
            // setters do nothing.
            get { return _numericParameter != null ? _numericParameter.Maximum : double.MaxValue; }
            set
            {
                if (_numericParameter != null)
                {
                    OnPropertyChanging(nameof(Maximum));
                    _numericParameter.Maximum = value;
                    OnPropertyChanged();
                }
            }
        }

        public double Minimum
        {
            get { return _numericParameter != null ? _numericParameter.Minimum : double.MinValue; }
            set
            {
                if (_numericParameter != null)
                {
                    OnPropertyChanging(nameof(Minimum));
                    _numericParameter.Minimum = value;
                    OnPropertyChanged();
                }
            }
        }

        public double Interval => _numericParameter != null ? _numericParameter.Interval : 0;

        public string NumericFormat => _numericParameter?.NumericFormat;

        public TEnum SelectedUnits
        {
            get
            {
                return UnitsFromParameter;
            }
            set
            {
                var unit = value;
                // Writes during a pinned-list rebuild are dropped so the rebuild cannot change the
                // parameter's units.
                if (_preventSelectUnits)
                    return;
                // The pinned list is updated and validation started before the unit is stored
                // through UnitsFromParameter; afterwards SelectedItem is moved to the matching
                // item, or null if the unit is filtered out.
                ChangeSelectedUnits(unit);
                OnPropertyChanging(nameof(SelectedUnits));
                UnitsFromParameter = unit;
                OnPropertyChanged();
                SelectedItem = AllUnits.FirstOrDefault(a => a.RealValue.Equals(unit));
            }
        }

        public double? Value
        {
            // Reads as 0 when there is no numeric parameter; the setter writes only when the value
            // differs, so equal writes raise no events.
            get { return _numericParameter != null ? _numericParameter.Value : 0; }
            set
            {
                if (_numericParameter != null && !_numericParameter.Value.Equals(value))
                {
                    OnPropertyChanging(() => Value);
                    _numericParameter.Value = value;
                    OnPropertyChanged();
                }
            }
        }

        public IEnumerable<TEnum> QuickAccessUnits
        {
            // The filter is applied on every read, so a changed UnitsFilter or UnitsDomain takes
            // effect without reassigning the quick-access units.
            get { return _quickAccessUnits.Where(FilterUnits); }
            set
            {
                OnPropertyChanging(nameof(QuickAccessUnits));
                _quickAccessUnits = value?.ToHashSet();
                OnPropertyChanged();
                Initialize();
            }
        }

        public ObservableCollection<EnumUIItem<TEnum>> PinnedUnits => _pinnedUnits;

        public Predicate<TEnum> UnitsFilter
        {
            get => _unitsFilter;
            set
            {
                _unitsFilter = value;
                Initialize();
                OnPropertyChanged(nameof(UnitsFilter), nameof(AllUnits));
            }
        }

        /// <summary>
        /// Units stay editable when the parameter does not implement
        /// IMeasureParameter&lt;TEnum&gt;.
        /// </summary>
        public bool EnableUnits => _measureParameter?.CanAlterUnits ?? true;

        protected abstract TEnum UnitsFromParameter { get; set; }

        protected abstract bool CanShowUnits { get; }

        protected abstract bool CanShowValue { get; }

        /// <summary>
        /// A null domain places no limit on units; see FilterUnits.
        /// </summary>
        protected abstract IEnumerable<TEnum> UnitsDomain { get; }

        /// <summary>
        /// Validation runs only when the control is enabled and shows a value; any exception it
        /// throws is discarded, so callers never see a failure from here.
        /// </summary>
        public async System.Threading.Tasks.Task ValidateValue()
        {
            try
            {
                if (Enabled && ShowValue)
                {
                    await ((ToolParameter2)Parameter).ValidateValue();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Validation is started here without being awaited, so it may still be running when the
        /// caller goes on to store the new unit.
        /// </summary>
        protected void ChangeSelectedUnits(TEnum unit)
        {
            UpdatePinnedUnits(unit);
            OnPropertyChanged(nameof(SelectedUnits));
            ValidateValue();
        }

        /// <summary>
        /// A unit passes only if both the filter and the domain accept it; either one being null
        /// accepts every unit.
        /// </summary>
        protected bool FilterUnits(TEnum unit)
        {
            var unitDomain = UnitsDomain;
            return (UnitsFilter == null || UnitsFilter(unit))
                && (unitDomain == null || unitDomain.Contains(unit));
        }

        /// <summary>
        /// Keeps the user-chosen unit in slot 0 if there is one, then appends the filtered
        /// quick-access units in _allUnits order, not display-name order; e.g. quick access {m, km}
        /// with ft pinned gives [ft, m, km].
        /// </summary>
        private void BuildPinnedUnits()
        {
            _preventSelectUnits = true;
            var pinUnit = _otherUnitsPinned ? _pinnedUnits.FirstOrDefault() : null;
            _pinnedUnits.Clear();
            if (pinUnit != null)
            {
                _pinnedUnits.Add(pinUnit);
            }
            var quickAccessUnits = QuickAccessUnits;
            foreach (var item in _allUnits.Where(u => quickAccessUnits?.Contains(u.RealValue) == true))
            {
                _pinnedUnits.Add(item);
            }
            _preventSelectUnits = false;
        }

        private void UpdatePinnedUnits(TEnum selectedUnits)
        {
            // Units that fail the filter, or that are already quick-access units, need no extra
            // slot; the check uses the unfiltered quick-access set.
            if (!FilterUnits(selectedUnits) || _quickAccessUnits?.Contains(selectedUnits) == true)
            {
                return;
            }

            var item = _allUnits.FirstOrDefault(a => a.RealValue.Equals(selectedUnits));
            if (item == null)
                return;

            // Replacing or inserting into the observable collection raises change events, so unit
            // writes are blocked until the change is done; e.g. [m, km] plus ft gives [ft, m, km],
            // and then choosing yd gives [yd, m, km].
            _preventSelectUnits = true;
            if (_otherUnitsPinned)
            {
                _pinnedUnits[0] = item;
            }
            else
            {
                _pinnedUnits.Insert(0, item);
            }
            _otherUnitsPinned = true;
            _preventSelectUnits = false;
        }

        /// <summary>
        /// Orders units by display name, ignoring case, using the current culture; used to sort
        /// AllUnits.
        /// </summary>
        private int CompareUnits(EnumUIItem<TEnum> u1, EnumUIItem<TEnum> u2) => string.Compare(u1.DisplayName, u2.DisplayName, StringComparison.CurrentCultureIgnoreCase);

    }
}
