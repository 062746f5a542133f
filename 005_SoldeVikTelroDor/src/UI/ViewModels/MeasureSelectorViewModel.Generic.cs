/*
 * Generic view model that binds a number and an enum unit choice to one parameter object and
 * relays the parameter's changes to the view. The constructor casts the parameter to range and
 * multi-value interfaces and subscribes to its PropertyChanged, HostChanged and Validated events.
 * The unit list is every enum value that passes both UnitsFilter and the derived class's
 * UnitsDomain, sorted by display name. A pinned list holds the quick-access units and, at index 0,
 * the current unit when it is not one of them. Initialize, a change of unit, a new filter or a new
 * quick-access set each rebuild or update that pinned list. Derived classes supply
 * UnitsFromParameter, CanShowUnits, CanShowValue and UnitsDomain.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Input;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.Common;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    /// <summary>
    /// ViewModel for a measure selector control
    /// </summary>
    public abstract class MeasureSelectorViewModel<TEnum> : MeasureSelectorViewModel
        where TEnum : struct, Enum
    {
        /// <summary>
        /// Null when the parameter is not an IRangeParameter; Value, Minimum, Maximum, Interval and
        /// NumericFormat then return fixed fallbacks, and their setters do nothing.
        /// </summary>
        private readonly IRangeParameter _numericParameter;
        private readonly IMultiValueParameter<TEnum> _measureParameter;
        protected IEnumerable<TEnum> _quickAccessUnits;
        private Predicate<TEnum> _unitsFilter;
        /// <summary>
        /// True once index 0 of the pinned list holds a unit from outside the quick-access set; it
        /// tells later updates to replace that slot instead of inserting a new one.
        /// </summary>
        bool _otherUnitsPinned;
        private string _label;
        private string _tooltip;
        private string _watermark;
        private bool _hideUpDownButtons;
        /// <summary>
        /// While true, the SelectedUnits setter ignores all writes; it is raised only around edits
        /// of the pinned collection.
        /// </summary>
        protected bool _preventSelectUnits;
        bool _isOtherUnitsPopupOpen;

        /// <summary>
        /// Every wrapped enum value, unfiltered; AllUnits filters and sorts a copy of it on each
        /// read.
        /// </summary>
        protected readonly List<EnumUIItem<TEnum>> _allUnits = EnumUIItem<TEnum>.Wrap().ToList();
        private ObservableCollection<EnumUIItem<TEnum>> _pinnedUnits = new();
        private bool _showLabel = true;
        private bool _showValue = true;
        private bool _showUnits = true;
        private bool _showSlider = true;
        private bool _showOtherUnits = true;
        private EnumUIItem<TEnum> _selectedItem;

        /// <summary>
        /// Because the QuickAccessUnits assignment runs OnUnitsChanged, the abstract
        /// UnitsFromParameter and UnitsDomain are called here, before any derived constructor body
        /// has run. The event subscriptions that follow cast the parameter to ToolParameter2, so
        /// the parameter must be one.
        /// </summary>
        protected MeasureSelectorViewModel(IParameter parameter, IEnumerable<TEnum> quickAccessUnits, Predicate<TEnum> unitsFilter)
            : base(parameter)
        {
            _numericParameter = _parameter as IRangeParameter;
            // The field is set directly so that no pinned rebuild runs yet, but before
            // QuickAccessUnits so that the first rebuild already uses the filter.
            _unitsFilter = unitsFilter;
            // The argument must be an EnumUIItem of TEnum, or the cast throws. The command applies
            // that unit and then closes the popup.
            SelectItemByEnterOrMouseLeftButtonCommand = RelayCommandFactory.Create(x =>
            {
                var evem = (EnumUIItem<TEnum>)x;
                SelectedUnits = evem.RealValue;
                IsOtherUnitsPopupOpen = false;
            }, null);
            // A label copied here is kept as an override; the Label getter still falls back to the
            // parameter's label when this copy is empty.
            _label = parameter.Label;
            _measureParameter = _parameter as IMultiValueParameter<TEnum>;
            QuickAccessUnits = quickAccessUnits;

            ((INotifyPropertyChanged)_parameter).PropertyChanged += MeasureControlViewModel_PropertyChanged;
            ((ToolParameter2)_parameter).HostChanged += MeasureControlViewModel_DependentParameterChanged;
            ((ToolParameter2)_parameter).Validated += ParameterValidated;
        }

        /// <summary>
        /// Stores the parameter's validation messages against the Value property, so the view shows
        /// them on the numeric editor.
        /// </summary>
        private void ParameterValidated(IParameter parameter, IMessageLog validationResult)
        {
            SetMessages(nameof(Value), validationResult, true);
        }

        /// <summary>
        /// A change of the parameter's host triggers revalidation. ValidateValue swallows its own
        /// exceptions, so this async void handler does not rethrow them.
        /// </summary>
        protected async void MeasureControlViewModel_DependentParameterChanged(IParameter parameter)
        {
            await ValidateValue();
        }

        /// <summary>
        /// Translates parameter property names into this view model's names. A null or empty name
        /// means the whole parameter changed, so every dependent property is raised.
        /// </summary>
        protected void MeasureControlViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var propertyName = e.PropertyName;
            if (propertyName.IsNullOrEmpty())
            {
                OnPropertyChanged(
                    nameof(EnableUnits),
                    nameof(Value),
                    nameof(SelectedUnits),
                    nameof(Interval),
                    nameof(Minimum),
                    nameof(Maximum),
                    nameof(ShowUnits));
            }
            else if (propertyName == PropertyNames2.Parameter.Enabled)
            {
                OnPropertyChanged(nameof(EnableUnits));
            }
            else if (propertyName == PropertyNames2.NumericProperties.Value)
            {
                OnPropertyChanged(nameof(Value), nameof(SelectedUnits));
            }
            else if (propertyName == PropertyNames2.NumericProperties.Interval)
            {
                OnPropertyChanged(nameof(Interval));
            }
            else if (propertyName == PropertyNames2.NumericProperties.Minimum)
            {
                OnPropertyChanged(nameof(Minimum));
            }
            else if (propertyName == PropertyNames2.NumericProperties.Maximum)
            {
                OnPropertyChanged(nameof(Maximum));
            }
            else if (propertyName == LinearUnitParameter.PropertyNames2.IsEnabledProperty)
            {
                OnPropertyChanged(nameof(ShowUnits));
            }
            else if (propertyName == EnumValueParameter<TEnum>.ExpressionPropertyNames.Values)
            {
                // Only an EnumValueParameter of TEnum has Values. The new filter reads Values on
                // each call, so later changes to its contents are seen, and assigning it rebuilds
                // the pinned units.
                var enumValueParameter = _parameter as EnumValueParameter<TEnum>;
                if (enumValueParameter is not null)
                    UnitsFilter = u => enumValueParameter.Values.Contains(u);
            }
        }

        public ICommand SelectItemByEnterOrMouseLeftButtonCommand { get; }

        /// <summary>
        /// es true si esta presentando la lista de otras unidades
        /// </summary>
        public bool IsOtherUnitsPopupOpen
        {
            get => _isOtherUnitsPopupOpen;
            set
            {
                if (value == _isOtherUnitsPopupOpen) return;

                // On opening, the item for the current unit is highlighted in the list; it becomes
                // null when the current unit is filtered out of AllUnits.
                if (value)
                {
                    var measureItem = AllUnits.FirstOrDefault(i => i.RealValue.Equals(SelectedUnits));
                    SelectedItem = measureItem!;
                }
                OnPropertyChanging(nameof(IsOtherUnitsPopupOpen));

                _isOtherUnitsPopupOpen = value;
                OnPropertyChanged(nameof(IsOtherUnitsPopupOpen));
            }
        }

        /// <summary>
        /// la leyenda del control
        /// </summary>
        public string Tooltip
        {
            // An empty override falls back to the parameter's tooltip. The setter compares against
            // this effective value, so assigning the fallback text does nothing, and assigning
            // null or empty restores the fallback.
            get => _tooltip.IsNullOrEmpty() ? _parameter.Tooltip : _tooltip;
            set
            {
                if (value == Tooltip) return;
                OnPropertyChanging(nameof(Tooltip));

                _tooltip = value;
                OnPropertyChanged(nameof(Tooltip));
            }
        }

        /// <summary>
        /// el text que aparece en el componente si no está enfocado ni contiene valor
        /// </summary>
        public string Watermark
        {
            // Falls back to the Hint of a ToolParameter2, or null for any other parameter type.
            get => _watermark.IsNullOrEmpty() ? (_parameter as ToolParameter2)?.Hint : _watermark;
            set
            {
                if (value == Watermark) return;
                OnPropertyChanging(nameof(Watermark));

                _watermark = value;
                OnPropertyChanged(nameof(Watermark));
            }
        }

        /// <summary>
        /// esconde los botones de subir y bajar del editor numerico
        /// </summary>
        public bool HideUpDownButtons { get => _hideUpDownButtons; set => _hideUpDownButtons = value; }

        /// <summary>
        /// el texto del label para esta parametro
        /// </summary>
        public string Label
        {
            // Same override-then-fallback rule as Tooltip, using the parameter's label.
            get => _label.IsNullOrEmpty() ? _parameter.Label : _label;
            set
            {
                if (value == Label) return;
                OnPropertyChanging(nameof(Label));

                _label = value;
                OnPropertyChanged(nameof(Label));
            }
        }

        /// <summary>
        /// obtiene o establece si se debe mostrar el <see cref="Label"/>
        /// </summary>
        public bool ShowLabel
        {
            get => _showLabel;
            set => SetProperty(ref _showLabel, value, "Show Label");
        }

        /// <summary>
        /// obtiene o establece si se debe mostrar el <see cref="Value"/>
        /// </summary>
        public bool ShowValue
        {
            // The value editor is shown only when there is a range parameter or the derived class
            // allows it.
            get => _showValue && (_numericParameter is not null || CanShowValue);
            set => SetProperty(ref _showValue, value, "Show Value");
        }

        /// <summary>
        /// obtiene o establece si se deben mostrar las <see cref="SelectedUnits"/>
        /// </summary>
        public bool ShowUnits
        {
            // Raised again whenever the parameter's IsEnabledProperty changes.
            get => _showUnits && CanShowUnits;
            set => SetProperty(ref _showUnits, value, "Show Units");
        }

        /// <summary>
        /// obtiene o establece si se debe mostrar el <see cref="Slider"/>
        /// </summary>
        public bool ShowSlider
        {
            // Maximum values of double.MaxValue (the fallback with no range parameter) and
            // int.MaxValue are treated as unbounded. For example, a Maximum of 2147483647 hides
            // the slider.
            get => _showSlider && Maximum != double.MaxValue && Maximum != int.MaxValue;
            set => SetProperty(ref _showSlider, value, "Show Slider");
        }

        /// <summary>
        /// obtiene o establece si se debe mostrar el boton de otras unidades
        /// </summary>
        public bool ShowOtherUnits
        {
            get
            {
                // Checks against the pinned items, including any pinned extra unit. For example,
                // with selectable units mm, cm and m and pinned items mm and cm, m is left over
                // and the button shows; if all three are pinned, it hides.
                IEnumerable<TEnum> quickAccessUnits = PinnedUnits.Select(u => u.RealValue);
                List<TEnum> allSelectableUnits = AllUnits.Select(u => u.RealValue).ToList();

                return _showOtherUnits && allSelectableUnits.Count > 1 &&
                       (quickAccessUnits is null || allSelectableUnits.Except(quickAccessUnits).Any());
            }
            set => SetProperty(ref _showOtherUnits, value, "Show Other Units");
        }

        public ObservableCollection<EnumUIItem<TEnum>> AllUnits
        {
            get
            {
                // A new filtered collection is built on each read, so the view sees changes only
                // through an AllUnits change notification. The sort ignores case and uses the
                // current culture.
                var filteredAndSortedUnits = _allUnits.Where(u => FilterUnits(u.RealValue)).ToList();
                filteredAndSortedUnits.Sort(CompareUnits);

                return new ObservableCollection<EnumUIItem<TEnum>>(filteredAndSortedUnits);
            }
        }

        /// <summary>
        /// Reads and writes the unit stored on the parameter; SelectedUnits passes straight through
        /// to it.
        /// </summary>
        protected abstract TEnum UnitsFromParameter { get; set; }

        public EnumUIItem<TEnum> SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (value == _selectedItem) return;
                OnPropertyChanging(() => SelectedItem);
                _selectedItem = value;
                OnPropertyChanged(() => SelectedItem);
            }
        }

        public double Maximum
        {
            // Returns double.MaxValue when there is no range parameter, and ShowSlider treats that
            // as unbounded.
            get => _numericParameter is null ? double.MaxValue : _numericParameter.Maximum;
            set
            {
                if (_numericParameter is null) return;
                OnPropertyChanging(nameof(Maximum));

                _numericParameter.Maximum = value;
                OnPropertyChanged(nameof(Maximum));
            }
        }

        public double Minimum
        {
            // Returns double.MinValue, the most negative double, when there is no range parameter.
            get => _numericParameter is null ? double.MinValue : _numericParameter.Minimum;
            set
            {
                if (_numericParameter is null) return;
                OnPropertyChanging(nameof(Minimum));

                _numericParameter.Minimum = value;
                OnPropertyChanged(nameof(Minimum));
            }
        }

        public double Interval => _numericParameter?.Interval ?? 0;

        public string NumericFormat => _numericParameter?.NumericFormat;

        public TEnum SelectedUnits
        {
            // There is no equality check, so writing the current unit again still repins it,
            // raises notifications and starts validation.
            get => UnitsFromParameter;
            set
            {
                var u = value;
                if (_preventSelectUnits) return;
                // The pinned list is updated and validation is started before the new unit is
                // written to the parameter; the popup's highlighted item is synced last.
                ChangeSelectedUnits(u);
                OnPropertyChanging(nameof(SelectedUnits));
                UnitsFromParameter = u;
                OnPropertyChanged(nameof(SelectedUnits));
                SelectedItem = AllUnits.FirstOrDefault(i => i.RealValue.Equals(u))!;
            }
        }

        public double? Value
        {
            // Returns 0, not null, when there is no range parameter.
            get => _numericParameter is not null ? _numericParameter.Value : 0;
            set
            {
                // Nullable.Equals treats two nulls as equal, so writing null over null does
                // nothing.
                if (_numericParameter is null || Nullable.Equals(_numericParameter.Value, value)) return;
                OnPropertyChanging(nameof(Value));

                _numericParameter.Value = value;
                OnPropertyChanged(nameof(Value));
            }
        }

        /// <summary>
        /// es un conjunto de unidades que puede presentar en la popuo
        /// </summary>
        public IEnumerable<TEnum> QuickAccessUnits
        {
            // The filter is applied lazily, so each enumeration reflects the current filter and
            // domain.
            get => _quickAccessUnits?.Where(FilterUnits);
            set
            {
                OnPropertyChanging(nameof(QuickAccessUnits));
                // Copying into a HashSet drops duplicates and detaches the stored set from the
                // caller's collection; OnUnitsChanged then rebuilds the pinned list.
                _quickAccessUnits = value is null ? null : new HashSet<TEnum>(value);
                OnPropertyChanged(nameof(QuickAccessUnits));
                OnUnitsChanged();
            }
        }

        /// <summary>
        /// Always the same instance, edited in place so that bound views follow its changes.
        /// </summary>
        public ObservableCollection<EnumUIItem<TEnum>> PinnedUnits => _pinnedUnits;

        public Predicate<TEnum> UnitsFilter
        {
            get => _unitsFilter;
            set
            {
                // There is no equality check; every assignment rebuilds the pinned units and
                // refreshes SelectedUnits and AllUnits.
                _unitsFilter = value;
                OnUnitsChanged();
                OnPropertyChanged(
                    nameof(SelectedUnits),
                    nameof(AllUnits));
            }
        }

        /// <summary>
        /// True when the parameter does not implement the multi-value interface.
        /// </summary>
        public bool EnableUnits => _measureParameter?.IsMultiValue ?? true;

        protected abstract bool CanShowUnits { get; }

        protected abstract bool CanShowValue { get; }

        protected abstract IEnumerable<TEnum> UnitsDomain { get; }

        /// <summary>
        /// Validates only when the control is enabled and the value is shown. Any exception from
        /// validation is discarded.
        /// </summary>
        protected virtual async Task ValidateValue()
        {
            try
            {
                if (Enabled && ShowValue)
                {
                    await ((ToolParameter2)Parameter).Validate();
                }
            }
            catch
            {
            }
        }

        protected void ChangeSelectedUnits(TEnum unit)
        {
            UpdatePinnedUnits(unit);
            OnPropertyChanged(nameof(ShowOtherUnits));
            // Not awaited: validation runs synchronously up to its first await, and the rest
            // continues later.
            ValidateValue();
        }

        public override async Task Initialize()
        {
            // Clearing the flag makes BuildPinnedUnits discard any earlier extra unit, so only the
            // quick-access units remain before the current unit is repinned.
            _otherUnitsPinned = false;
            BuildPinnedUnits();
            UpdatePinnedUnits(UnitsFromParameter);
            OnPropertyChanged(
                nameof(AllUnits),
                nameof(ShowOtherUnits),
                nameof(Label),
                nameof(Tooltip),
                nameof(Watermark));

            await ValidateValue();
        }

        /// <summary>
        /// A null filter or a null domain means no restriction from that source; a unit must pass
        /// both. For example, a filter accepting cm and m with a domain of m and km leaves only m.
        /// </summary>
        protected bool FilterUnits(TEnum unit)
        {
            var domain = UnitsDomain;
            var filter = UnitsFilter;

            return (filter is null || UnitsFilter(unit)) &&
                   (domain is null || domain.Contains(unit));
        }

        private void BuildPinnedUnits()
        {
            _preventSelectUnits = true;
            // An extra unit at index 0 survives the rebuild; otherwise the list is rebuilt only
            // from quick-access units.
            var previousSelectedUnit = _otherUnitsPinned ? _pinnedUnits.FirstOrDefault() : null;
            _pinnedUnits.Clear();
            if (previousSelectedUnit is not null)
                _pinnedUnits.Add(previousSelectedUnit);

            var quickAccessUnits = QuickAccessUnits;

            // Quick-access units are appended in _allUnits order, not in the display-name order
            // that AllUnits uses.
            foreach (var u in _allUnits.Where(u => quickAccessUnits is not null && quickAccessUnits.Contains(u.RealValue)))
                _pinnedUnits.Add(u);
            _preventSelectUnits = false;
        }

        /// <summary>
        /// Pins the given unit at index 0 unless it is filtered out, is in the raw quick-access
        /// set, or has no wrapper. Only one extra slot exists: with quick-access units mm and cm,
        /// selecting m gives m, mm, cm, and then selecting km gives km, mm, cm.
        /// </summary>
        private void UpdatePinnedUnits(TEnum selectedUnits)
        {
            var selectedUnit = selectedUnits;
            if (!FilterUnits(selectedUnit))
                return;

            var quickAccessUnits = _quickAccessUnits;
            if (quickAccessUnits is not null && quickAccessUnits.Contains(selectedUnit))
                return;

            var eu = _allUnits.FirstOrDefault(i => i.RealValue.Equals(selectedUnit));
            if (eu is null)
                return;

            _preventSelectUnits = true;
            if (!_otherUnitsPinned)
            {
                _pinnedUnits.Insert(0, eu);
            }
            else
            {
                _pinnedUnits[0] = eu;
            }
            _otherUnitsPinned = true;
            _preventSelectUnits = false;
        }

        private void OnUnitsChanged()
        {
            // The rebuild must come first, because it clears the list that UpdatePinnedUnits then
            // writes to at index 0.
            BuildPinnedUnits();
            UpdatePinnedUnits(UnitsFromParameter);
            OnPropertyChanged(nameof(ShowOtherUnits));
        }

        /// <summary>
        /// Compares display names ignoring case with the current culture, giving the order used by
        /// AllUnits.
        /// </summary>
        int CompareUnits(EnumUIItem<TEnum> u1, EnumUIItem<TEnum> u2) =>
            string.Compare(u1.DisplayName, u2.DisplayName, true);
    }
}
