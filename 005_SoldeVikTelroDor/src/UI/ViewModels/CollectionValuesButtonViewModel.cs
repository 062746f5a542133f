/*
 * Presents a CollectionItemSelectorViewModel as a button whose popup lists its values. The
 * constructor copies the selector's ValuesUIItems into a default collection view, optionally
 * sorted ascending, and picks the item matching the selector's current Value. The selector holds
 * the real value: Value and SelectedItem both write through to it. Value also finds the matching
 * visible item, refreshes the display text and raises ValueChanged. Dispose unhooks the selector's
 * PropertyChanged and disposes the selector, so this object owns it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows.Input;
using SoldeVik.TelroDor.UI.Common;
using RelayCommand = SoldeVik.TelroDor.Internal.RelayCommand2;

namespace SoldeVik.TelroDor.UI.ViewModels {

    public sealed class CollectionValuesButtonViewModel : BaseViewModel, IDisposable {

        private CollectionUIItem _selectedItem;
        private bool _isValuesPopupOpen;
        private Predicate<object> _valueFilter;
        private IComparer _customSort;
        private IEnumerable<string> _separators;
        private IEnumerable<string> _supportedValues;
        private CollectionItemSelectorViewModel _collectionItemSelector;

        public event EventHandler ValueChanged;

        public CollectionValuesButtonViewModel(CollectionItemSelectorViewModel collectionItemSelector, bool sort = true) {
            _valueFilter = _ => true;
            _collectionItemSelector = collectionItemSelector;
            // ToList takes a copy, so later changes to ValuesUIItems are not shown. The default
            // view of a List is a ListCollectionView, which the casts below rely on.
            Values = CollectionViewSource.GetDefaultView(collectionItemSelector.ValuesUIItems.ToList());
            // An empty property name sorts by the items themselves, so CollectionUIItem must be
            // comparable.
            if (sort) {
                ((ListCollectionView)Values).SortDescriptions.Add(new SortDescription(string.Empty, ListSortDirection.Ascending));
            }
            SelectItemCommand = new RelayCommand(uiItem => SelectItem(uiItem as CollectionUIItem));
            // If no item matches, Value becomes null, which clears the selector's value. For
            // example, a selector value "B" with items "A" and "C" ends up as null.
            var itemForCode = Values.OfType<CollectionUIItem>().FirstOrDefault(x =>
                x.Value == _collectionItemSelector.Value);
            Value = itemForCode?.Value;
            _collectionItemSelector.PropertyChanged += ItemSelector_PropertyChanged;
        }

        private void ItemSelector_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            // nameof yields "Value", so bindings to this view model's Value refresh when the
            // selector changes it.
            if (e.PropertyName == nameof(_collectionItemSelector.Value)) {
                OnPropertyChanged(nameof(_collectionItemSelector.Value));
            }
        }

        public string Label => _collectionItemSelector.Label;

        public string ButtonDescription => _collectionItemSelector.Tooltip;

        public IDictionary<string, string> ButtonDisplayValues { get; set; }

        public Predicate<object> ValueFilter {
            get => _valueFilter;
            set {
                if (value == _valueFilter) { return; }
                _valueFilter = value;
                ((ListCollectionView)Values).Filter = _valueFilter;
                ((ListCollectionView)Values).Refresh();
            }
        }

        public IEnumerable<string> SupportedValues {
            get => _supportedValues;
            // Null is treated as empty, and an empty list resets Value to null. Otherwise the old
            // value is kept if supported. If not, the first supported value in unsorted source
            // order is chosen: old "a", supported {"b","c"} and source [a,b,c] give "b".
            set {
                var oldValue = Value;
                OnPropertyChanging(nameof(SupportedValues));
                _supportedValues = value ?? Enumerable.Empty<string>();
                OnPropertyChanged(nameof(SupportedValues));
                Value = _supportedValues.Contains(oldValue)
                    ? oldValue
                    : Values.SourceCollection.OfType<CollectionUIItem>().Select(i => i.Value).FirstOrDefault(v => _supportedValues.Contains(v));
            }
        }

        public IComparer CustomSort {
            get => _customSort;
            set {
                if (value == _customSort) return;
                if (!(Values is ListCollectionView listCollectionView)) return;
                _customSort = value;
                listCollectionView.CustomSort = value;
                // Drops the ascending sort added in the constructor so the comparer alone orders
                // the items.
                Values.SortDescriptions.Clear();
                Values.Refresh();
            }
        }

        public IEnumerable<string> Separators {
            get => _separators;
            set {
                if (value == _separators) {
                    return;
                }

                OnPropertyChanging(nameof(Separators));
                _separators = value;
                OnPropertyChanged(nameof(Separators));
            }
        }

        public ICollectionView Values { get; set; }

        public CollectionUIItem SelectedItem {
            get => _selectedItem;
            set {
                if (value == _selectedItem) { return; }
                OnPropertyChanging();
                _selectedItem = value;
                // Writes through without raising ValueChanged; only the Value setter raises it.
                _collectionItemSelector.Value = value?.Value;
                OnPropertyChanged();
            }
        }

        public string Value {
            get => _collectionItemSelector.Value;
            set {
                // There is no equality check, so every assignment, even of the same value, raises
                // notifications and ValueChanged.
                OnPropertyChanging();
                _collectionItemSelector.Value = value;
                // The search covers only the filtered view, so SelectedItem can be null while the
                // selector keeps the value.
                SelectedItem = Items.FirstOrDefault(i => i.Value == _collectionItemSelector.Value);
                OnPropertyChanged();
                OnPropertyChanged(nameof(ButtonDisplayValue));
                OnValueChanged();
            }
        }

        /// <summary>
        /// Maps the value through ButtonDisplayValues when a key exists; otherwise the raw value is
        /// shown.
        /// </summary>
        public string ButtonDisplayValue => ButtonDisplayValues?.TryGetValue(Value, out var menuItemValue) == true
            ? menuItemValue
            : Value;

        public bool IsValuesPopupOpen {
            get => _isValuesPopupOpen;
            set {
                if (value == _isValuesPopupOpen) {
                    return;
                }
                OnPropertyChanging();
                _isValuesPopupOpen = value;
                OnPropertyChanged();
            }
        }

        public bool Enabled => _collectionItemSelector.Enabled;

        public ICommand SelectItemCommand { get; }

        public IEnumerable<CollectionUIItem> Items => Values.OfType<CollectionUIItem>();

        public void RefreshValues() {
            Values.Refresh();
        }

        private void SelectItem(CollectionUIItem uiItem) {
            // A null or non-item command parameter is ignored; a valid pick closes the popup.
            if (uiItem == null) return;
            Value = uiItem.Value;
            IsValuesPopupOpen = false;
        }

        private void OnValueChanged() {
            if (ValueChanged == null) {
                return;
            }
            ValueChanged(this, EventArgs.Empty);
        }

        public void Dispose() {
            _collectionItemSelector.PropertyChanged -= ItemSelector_PropertyChanged;
            _collectionItemSelector.Dispose();
        }

    }

}
