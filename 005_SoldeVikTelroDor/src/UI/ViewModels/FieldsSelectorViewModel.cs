/*
 * Backs a WPF field picker in which the user checks one field of a tool parameter or, for a
 * selected-fields parameter, several fields, and keeps those checks and the parameter in step.
 * Each field becomes a FieldViewModelSimple in _fields and is shown through a filtered collection
 * view. _checkedFields holds the checked items in the order later written to the parameter. A
 * change to an item's IsSelected reaches HandleFieldViewModelPropertyChanged through a weak
 * listener and updates _checkedFields, a change to _checkedFields sets IsSelected back, and
 * _syncCheckedMonitor stops the two from looping. NotifyCheckedFieldsChanged pushes the checks to
 * the parameter, while _notifyMonitor keeps that push and the parameter's own change events from
 * feeding each other.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using ArcGIS.Desktop.Framework;
using GongSolutions.Wpf.DragDrop;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    /// <summary>
    /// The parameter must be a ToolParameter2 at runtime, because Init, Complete, Validate and
    /// Dispose all cast it to that type.
    /// </summary>
    public class FieldsSelectorViewModel : ParameterPageViewModel, IFieldsSelector, IWeakEventListener, IDropTarget
    {
        #region Fields
        /// <summary>
        /// Maps each filter category to its FieldType values; it is built once from every enum
        /// value and decides which category filter buttons to show.
        /// </summary>
        private readonly Dictionary<FieldFilterType, HashSet<FieldType>> FieldTypesByCategory;
        private readonly ObservableCollection<FieldViewModelSimple> _fields;
        private readonly ObservableCollection<FieldViewModelSimple> _selectedFields;
        /// <summary>
        /// Checked fields in user order, which drag and drop can change; this order is the order
        /// written to SelectedFields.
        /// </summary>
        private readonly ObservableCollection<FieldViewModelSimple> _checkedFields;

        /// <summary>
        /// Nonzero while checks are changed in bulk or written to the parameter; while it is set,
        /// NotifyCheckedFieldsChanged does nothing and selection changes from the parameter are not
        /// read back.
        /// </summary>
        private int _notifyMonitor;

        private string _captionTextBlockLabel;
        private bool _showAutoCompleteBox;
        private bool _enabled;
        private string _tooltip;
        private string _label;
        private string _watermark;
        /// <summary>
        /// Allowed field types; while it is null, FilterImpl applies no type restriction.
        /// </summary>
        private HashSet<FieldType> _fieldTypes;

        protected readonly IParameter _parameter;

        private readonly IFieldListParameter _fieldsBasedParameter;
        private readonly ISelectedFieldsParameter _fieldsParameter;
        private readonly IFieldParameter _fieldParameter;

        private bool _inSelection;
        private string _fieldName;
        private ICommand _toggleSelectedItemsCmd;
        /// <summary>
        /// Nonzero while one side of the IsSelected and _checkedFields sync is running, so the
        /// change it makes to the other side is not handled a second time.
        /// </summary>
        private int _syncCheckedMonitor;
        #endregion

        public bool FilterOIDs { get; }

        public FieldsSelectorViewModel(IFieldParameter parameter)
            : this((IParameter)parameter, false)
        {
        }

        public FieldsSelectorViewModel(ISelectedFieldsParameter parameter, bool filterOids)
            : this((IParameter)parameter, filterOids)
        {
        }

        private FieldsSelectorViewModel(IParameter parameter, bool filterOids)
            : base(parameter)
        {
            _parameter = parameter ?? throw new ArgumentNullException(nameof(parameter));
            _fieldParameter = parameter as IFieldParameter;
            _fieldsParameter = parameter as ISelectedFieldsParameter;
            _fieldsBasedParameter = parameter as IFieldListParameter;
            // Only a selected-fields parameter gives multi-select; a single-field parameter gives
            // single-select.
            IsMultiselect = _fieldsParameter != null;
            FilterOIDs = filterOids;
            _fields = new ObservableCollection<FieldViewModelSimple>();
            _selectedFields = new ObservableCollection<FieldViewModelSimple>();
            _checkedFields = new ObservableCollection<FieldViewModelSimple>();
            // Groups every FieldType under the category that GetFilterType returns for it, so for
            // example all numeric types share the Numeric key.
            FieldTypesByCategory = Enum.GetValues<FieldType>()
                .GroupBy(FieldFilterTypeUtilities.GetFilterType)
                .ToDictionary(g => g.Key, g => new HashSet<FieldType>(g));
            Init();
        }


        private void Init()
        {
            // Fields wraps WPF's default view of _fields, so every binding to this collection
            // shares the filter and current item set here.
            ICollectionView fields = CollectionViewSource.GetDefaultView(_fields);
            Fields = fields;
            // Live shaping is turned on only when the view supports it, with Name registered as
            // the live sorting property.
            if (fields is ICollectionViewLiveShaping liveView)
            {
                liveView.IsLiveSorting = true;
                liveView.IsLiveFiltering = true;
                liveView.LiveSortingProperties.Add(nameof(FieldViewModelSimple.Name));
            }

            Fields.Filter = FilterImpl;

            // Parameter events drive reloading of both the field list and the checks; Dispose
            // removes these handlers.
            _parameter.PropertyChanged += OnParameterPropertyChanged;

            ((ToolParameter2)_parameter).Validated += FieldsControlViewModel_Validated;
            _checkedFields.CollectionChanged += OnCheckedFieldsCollectionChanged;

            // The button that shows only checked fields is offered only in multi-select mode.
            FieldsFilterViewModel filterVM = new FieldsFilterViewModel { ShowSelectedOnlyFilterButton = IsMultiselect };
            filterVM.FilterChanged += OnFilterChanged;
            this.FilterVM = filterVM;

            PanelVM = new FieldsPanelViewModel
            {
                FilterVM = filterVM,
                SelectionVM = new FieldsSelectionViewModel(this) { IsMultiselect = IsMultiselect }
            };

            // A non-empty type filter declared by the parameter becomes the initial FieldTypes,
            // which also decides which category buttons are shown.
            if (_parameter is FieldFilterBase fieldFilter && fieldFilter.FilterFieldTypes.Any())
            {
                this.FieldTypes = fieldFilter.FilterFieldTypes;
            }

            // SetFieldName turns the empty text into null, so this clears the name and, in
            // single-select mode, unchecks the checked field.
            ClearContentCommand = new RelayCommand(_ => FieldName = string.Empty);
        }

        public FieldsFilterViewModel FilterVM { get; private set; }
        public string TextFilterWatermark { set => FilterVM.TextFilterWatermark = value; }
        public string TextFilterDescription { set => FilterVM.TextFilterDescription = value; }

        private void OnFilterChanged(object sender, EventArgs e)
        {
            // Re-runs FilterImpl over every item, then raises Fields so that bindings on the view
            // read it again.
            this.Fields.Refresh();
            OnPropertyChanged(nameof(Fields));
        }

        public FieldsPanelViewModel PanelVM { get; private set; }

        public bool InSelection
        {
            get => _inSelection;
            set
            {
                if (!SetProperty(ref this._inSelection, value, nameof(InSelection)))
                    return;

                // Leaving selection mode marks later changes as made by keyboard, and entering it
                // marks them as made from the list; the value is passed along with statistics
                // notifications.
                ChangingBy = !_inSelection
                    ? FieldsChangedByType.Keyboard
                    : FieldsChangedByType.ListOfFields;
            }
        }

        public ICommand ClearContentCommand { get; private set; }

        public bool IsMultiselect { get; }

        /// <summary>
        /// Runs after the parameter validates and adds a field-name error on top of the parameter's
        /// own result.
        /// </summary>
        private void FieldsControlViewModel_Validated(IParameter parameter, IMessageLog validationResult)
        {
            string fieldName = this.FieldName;

            if (_fields != null)
            {
                string errorMessage;

                // The name is an error when no field matches it, ignoring case, while also passing
                // the current filter, so a name hidden by the filter counts as invalid; an empty
                // name is never flagged here.
                if (!string.IsNullOrEmpty(fieldName) && _fields.All(f => !string.Equals(fieldName, f.Name, StringComparison.OrdinalIgnoreCase) || !FilterImpl(f)))
                {
                    errorMessage = IsMultiselect
                        ? Resources.ErrorInvalidFieldsMessage
                        : string.Format(Resources.ErrorInvalidFieldMessage, fieldName);

                    validationResult.AddError(errorMessage, ErrorSeverity.High);
                }
            }

            // Publishes the validation messages, including any error added above, against
            // FieldName.
            SetMessages(nameof(FieldName), validationResult, true);
        }

        private void OnParameterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var fieldsBasedParameter = this._fieldsBasedParameter;
            // A null or empty property name means all properties changed, so it is handled like
            // each specific name.
            if (fieldsBasedParameter != null
                && (string.IsNullOrEmpty(e.PropertyName) || string.Equals(e.PropertyName, PropertyNames2.FieldProperties2.Fields)))
            {
                // Rebuilding the list drops every check; when the event names all properties, the
                // selection branch below then reapplies the parameter's selection.
                this.Initialize(this._fieldsBasedParameter.Fields, this.FilterOIDs);
            }

            // Skipped while this view model is itself writing to the parameter, so its own update
            // is not read back.
            if (_notifyMonitor == 0)
            {
                if (this._fieldsParameter != null)
                {
                    if (string.IsNullOrEmpty(e.PropertyName) || string.Equals(e.PropertyName, PropertyNames2.FieldProperties2.SelectedFields))
                    {
                        // A null SelectedFields gives a null set, which unchecks every visible
                        // field.
                        var fieldNames = _fieldsParameter.SelectedFields?.Select(f => f.Name).ToHashSet();
                        SetCheckedFields(fieldNames);
                    }
                }

                if (this._fieldParameter != null)
                {
                    if (string.IsNullOrEmpty(e.PropertyName) || string.Equals(e.PropertyName, PropertyNames2.FieldProperties2.SelectedField))
                    {
                        var fld = this._fieldParameter.SelectedField;
                        // With no selected field, null is passed and every visible field is
                        // unchecked.
                        SetCheckedFields(fld != null ? new[] { fld.Name } : null);
                    }
                }
            }

            // An empty name, or a ValueAsText change in multi-select mode, refreshes every
            // binding, because WPF treats an empty property name as all properties.
            if (string.IsNullOrEmpty(e.PropertyName)
                || (IsMultiselect && string.Equals(e.PropertyName, PropertyNames2.Parameter.ValueAsText)))
            {
                OnPropertyChanged(string.Empty);
                return;
            }

            if (string.Equals(e.PropertyName, PropertyNames2.Parameter.Enabled))
            {
                // The cached value is refreshed from the sender before Enabled is raised, although
                // the getter reads the parameter anyway.
                _enabled = ((IParameter)sender).Enabled;
                OnPropertyChanged(nameof(Enabled));
            }
        }
        
        /// <summary>
        /// When this has a value, each check change first calls InvokeStatisticsPropertyChanged
        /// with this property and ChangingBy.
        /// </summary>
        public StatisticsPropertyType? ChangedByStatisticsProperty { get; set; }
        public FieldsChangedByType ChangingBy { get; set; }

        public ICollectionView Fields { get; private set; }
        public IList<FieldViewModelSimple> SelectedFields => _selectedFields;
        public IList<FieldViewModelSimple> CheckedFields => _checkedFields;

        public string FieldName
        {
            get => _fieldName;
            set => SetFieldName(value);
        }

        private void SetFieldName(string value)
        {
            // Blank or whitespace-only names are stored as null, so they count as no field.
            if (string.IsNullOrWhiteSpace(value))
            {
                value = null;
            }

            // Ordinal, case-sensitive comparison, so a change in letter case alone still counts as
            // a change.
            if (string.Equals(this._fieldName, value))
                return;

            OnPropertyChanging(nameof(FieldName));
            this._fieldName = value;

            if (!IsMultiselect)
            {
                // In single-select mode, a cleared name or one that differs from the checked
                // field, ignoring case, unchecks that field; the IsSelected handler then removes
                // it from _checkedFields.
                if (_checkedFields.Count > 0
                  && (this._fieldName == null || string.Compare(this._fieldName,
                                                               _checkedFields[0].Name,
                                                               true) != 0
                      ))
                {
                    this._checkedFields[0].IsSelected = false;
                }

                this.NotifyCheckedFieldsChanged();
            }

            OnPropertyChanged(nameof(FieldName));

            // Validation is started and not awaited; its result comes back through the Validated
            // handler.
            _ = Validate();
        }

        public bool Enabled
        {
            get
            {
                // Read from the parameter whenever there is one, so the backing field serves only
                // as a fallback.
                if (this._parameter != null)
                    _enabled = this._parameter.Enabled;

                return _enabled;
            }
            set
            {
                if (this.Enabled == value)
                    return;

                OnPropertyChanging(nameof(Enabled));

                _enabled = value;

                if (this._parameter != null)
                    this._parameter.Enabled = value;

                OnPropertyChanged(nameof(Enabled));
            }
        }

        public string Label
        {
            get
            {
                // An empty label falls back to the parameter's Name, so setting it to empty
                // restores that default.
                if (string.IsNullOrEmpty(_label) && this._parameter != null)
                    _label = this._parameter.Name;

                return _label;
            }
            set
            {
                OnPropertyChanging(nameof(Label));

                _label = value;

                OnPropertyChanged(nameof(Label));
            }
        }

        public string Tooltip
        {
            get
            {
                if (string.IsNullOrEmpty(_tooltip) && this._parameter != null)
                    _tooltip = this._parameter.Tooltip;

                return _tooltip;
            }
            set
            {
                OnPropertyChanging(nameof(Tooltip));

                _tooltip = value;

                OnPropertyChanged(nameof(Tooltip));
            }
        }

        public string Watermark
        {
            get
            {
                if (string.IsNullOrEmpty(_watermark))
                {
                    var watermark = this._parameter?.Label ?? string.Empty;
                    // Uses the parameter's Label, or the placeholder resource when that label is
                    // null or whitespace; the result is cached until the property is set to empty.
                    _watermark = string.IsNullOrWhiteSpace(watermark) ? Resources.Placeholder_LetterField : watermark;
                }

                return _watermark;
            }
            set
            {
                OnPropertyChanging(nameof(Watermark));

                _watermark = value;

                OnPropertyChanged(nameof(Watermark));
            }
        }

        public string CaptionTextBlockLabel
        {
            get
            {
                if (!string.IsNullOrEmpty(_captionTextBlockLabel))
                    return _captionTextBlockLabel;

                // Without an explicit caption, IsMultiselect chooses between the plural and the
                // singular resource.
                return IsMultiselect ? Resources.ParameterLabelFields : Resources.ParameterLabelField;
            }
            set => _captionTextBlockLabel = value;
        }

        public override bool Complete
        {
            get
            {
                // Needs the base check to pass and Error to be empty.
                if (base.Complete)
                {
                    if (!string.IsNullOrWhiteSpace(this.Error))
                        return false;

                    // Once the parameter has been validated, only an Optional parameter counts as
                    // complete here; before validation, having no error is enough.
                    if (this._parameter != null
                        && ((ToolParameter2)this._parameter).HasBeenValidated)
                    {
                        ParameterType type = this._parameter.Kind;
                        return type == ParameterType.Optional;
                    }

                    return true;
                }

                return false;
            }
        }

        public bool ShowAutoCompleteBox
        {
            get => _showAutoCompleteBox;
            set
            {
                if (value == _showAutoCompleteBox)
                    return;

                OnPropertyChanging(nameof(ShowAutoCompleteBox));

                _showAutoCompleteBox = value;

                OnPropertyChanged(nameof(ShowAutoCompleteBox));
            }
        }

        public IEnumerable<FieldType> FieldTypes
        {
            get => _fieldTypes;
            set
            {
                // Copies the input into a new set, so later changes to the caller's collection do
                // not change the filter.
                _fieldTypes = value == null ? null : new HashSet<FieldType>(value);

                // A category button is shown only when the allowed types mix that category with
                // others: for {Integer, String} the numeric test matches one of two types, so the
                // button shows, while an all-numeric set hides it.
                FilterVM.ShowNumericFilterButton = AnyButNotAll(_fieldTypes, t => FieldTypesByCategory[FieldFilterType.Numeric].Contains(t));
                FilterVM.ShowTextFilterButton = AnyButNotAll(_fieldTypes, t => FieldTypesByCategory[FieldFilterType.Text].Contains(t));
                FilterVM.ShowDateFilterButton = AnyButNotAll(_fieldTypes, t => FieldTypesByCategory[FieldFilterType.Date].Contains(t));
                var allKnownTypes = new HashSet<FieldType>(FieldTypesByCategory.Values.SelectMany(t => t));
                FilterVM.ShowOtherFilterButton = AnyButNotAll(_fieldTypes, t => !allKnownTypes.Contains(t));

                // Re-filters the view against the new type set.
                Fields.Refresh();
            }
        }

        /// <summary>
        /// Created on first use; it runs only while CanToggleItems allows it, and its parameter is
        /// the field the command was invoked on.
        /// </summary>
        public ICommand ToggleSelectedItemsCommand => _toggleSelectedItemsCmd
                                                      ?? (_toggleSelectedItemsCmd = new RelayCommand(
                                                              p => ToggleItemsImpl(p as FieldViewModelSimple),
                                                              p => CanToggleItems())
                                                          );
        /// <summary>
        ///   All items are checked.
        /// </summary>
        public bool AreAllItemsChecked
        {
            // Always false in single-select mode or when the view shows no items.
            get
            {
                if (!IsMultiselect)
                    return false;

                if (Fields.IsEmpty)
                    return false;
              
                // An unchecked current item gives false without scanning the rest of the view.
                if (Fields.CurrentItem is FieldViewModelSimple checkedField && !checkedField.IsSelected)
                    return false;

                // Only items that pass the view filter are tested.
                return Fields.OfType<FieldViewModelSimple>().All(f => f.IsSelected);
            }
            set
            {
                var checkSelected = value;

                // Applies to every visible field in _fields, including fields the view filter
                // hides, and refreshes the view.
                SetFieldsCheckedState(_fields, _ => checkSelected);
            }
        }

        /// <summary>
        /// Rebuilds the field list from scratch, and fields whose model is already selected start
        /// out checked.
        /// </summary>
        internal void Initialize(IEnumerable<IFieldDefinition> fields, bool filterOID = false)
        {
            // Clearing raises a Reset, whose handler unchecks every old item before _fields is
            // emptied.
            if (_checkedFields.Count > 0)
                _checkedFields.Clear();

            if (_fields.Count > 0)
                _fields.Clear();

            bool hasHiddenFields = false;

            if (fields != null)
                foreach (IFieldDefinition field in fields)
                {
                    // When filterOID is set, OID fields are left out entirely.
                    if (filterOID && field.FieldType == FieldType.OID)
                        continue;

                    FieldViewModelSimple fieldVM = CreateFieldViewModel(field);
                    _fields.Add(fieldVM);
                    if (!field.IsVisible)
                        hasHiddenFields = true;

                    // Adding the item raises the Add handler, which keeps IsSelected true.
                    if (fieldVM.IsSelected)
                        // Add the checked field to the checked fields collection
                        _checkedFields.Add(fieldVM);

                    // Only after this call does a change to the item's IsSelected reach
                    // HandleFieldViewModelPropertyChanged.
                    WirePropertyChangedEvent(fieldVM);
                }

            // The visible-only button is offered when the list is empty or holds at least one
            // hidden field.
            this.FilterVM.ShowOnlyVisibleFilterButton = this._fields.Count == 0 | hasHiddenFields;
            
            OnPropertyChanged("FilterExpression");
        }

        /// <summary>
        /// Checks each visible field whose name is in fieldNames, ignoring case, and unchecks the
        /// rest; null unchecks all of them, and the view is not refreshed.
        /// </summary>
        public void SetCheckedFields(IEnumerable<string> fieldNames)
        {
            SetFieldsCheckedState(_fields, e => fieldNames != null && fieldNames.Contains(e.Name, StringComparer.OrdinalIgnoreCase), refreshView: false);
        }

        protected virtual FieldViewModelSimple CreateFieldViewModel(IFieldDefinition xtField)
        {
            return new FieldViewModelSimple(xtField);
        }

        #region Event handling

        /// <summary>
        /// The weak listener lets field view models be released without an explicit unsubscribe;
        /// only IsSelected changes are delivered.
        /// </summary>
        protected virtual void WirePropertyChangedEvent(FieldViewModelSimple fieldViewModel)
        {
            PropertyChangedEventManager.AddListener(fieldViewModel, this, nameof(FieldViewModelSimple.IsSelected));
        }

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (sender is FieldViewModelSimple fieldViewModel
                && e is PropertyChangedEventArgs propArgs)
            {
                HandleFieldViewModelPropertyChanged(fieldViewModel, propArgs.PropertyName);
            }

            // Returning true reports every event as handled, including any that is not a field's
            // PropertyChanged.
            return true;
        }

        #endregion

        #region Event handling

        private void OnCheckedFieldsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Ignored while HandleFieldViewModelPropertyChanged is changing the collection, so the
            // flag it has just set is not set again.
            if (_syncCheckedMonitor > 0)
                return;

            _syncCheckedMonitor++;

            try
            {
                var prevValue = ChangedByStatisticsProperty;
                if (prevValue.HasValue)
                {
                    this.InvokeStatisticsPropertyChanged(prevValue.GetValueOrDefault(), ChangingBy);
                }

                // Move actions from drag and drop reordering match no case, so no flag changes,
                // and they go straight to the notification.
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        foreach (FieldViewModelSimple fld in e.NewItems)
                            // Mark added items as checked
                            fld.IsSelected = true;

                        break;

                    case NotifyCollectionChangedAction.Remove:
                        foreach (FieldViewModelSimple fld in e.OldItems)
                            // Mark removed items as unchecked
                            fld.IsSelected = false;

                        break;

                    case NotifyCollectionChangedAction.Replace:
                        foreach (FieldViewModelSimple fld in e.OldItems)
                            fld.IsSelected = false;

                        foreach (FieldViewModelSimple fld in e.NewItems)
                            fld.IsSelected = true;

                        break;

                    // A Reset, as raised by Clear, leaves each field checked only if it is still
                    // in the collection.
                    case NotifyCollectionChangedAction.Reset:
                        // Sync all items
                        foreach (FieldViewModelSimple item in _fields)
                            item.IsSelected = _checkedFields.Contains(item);

                        break;
                }

                // Pushes the new checks to the parameter unless a bulk change is under way.
                NotifyCheckedFieldsChanged();
            }
            finally
            {
                _syncCheckedMonitor--;
            }
        }

        /// <summary>
        /// Keeps _checkedFields in step with a field's IsSelected flag, then updates FieldName or
        /// the parameter.
        /// </summary>
        protected virtual void HandleFieldViewModelPropertyChanged(FieldViewModelSimple fieldViewModel, string propertyName)
        {
            if (string.Equals(propertyName, nameof(FieldViewModelSimple.IsSelected)))
            {
                if (_syncCheckedMonitor > 0)
                    return;

                _syncCheckedMonitor++;

                try
                {
                    var prevValue = ChangedByStatisticsProperty;
                    if (prevValue.HasValue)
                    {
                        this.InvokeStatisticsPropertyChanged(prevValue.GetValueOrDefault(), ChangingBy);
                    }

                    // A newly checked field is added once and an unchecked one is removed, so the
                    // collection mirrors the flags.
                    if (fieldViewModel.IsSelected)
                    {
                        if (!_checkedFields.Contains(fieldViewModel))
                        {
                            _checkedFields.Add(fieldViewModel);
                        }
                    }
                    else
                    {
                        _checkedFields.Remove(fieldViewModel);
                    }

                    // In single-select mode the first checked field supplies FieldName, and
                    // SetFieldName notifies when the name changes; if nothing is checked,
                    // FieldName is left as it is.
                    if (!IsMultiselect)
                    {
                        FieldViewModelSimple firstChecked = _checkedFields.FirstOrDefault();
                        if (firstChecked != null)
                        {
                            this.FieldName = firstChecked.Name;
                        }

                        return;
                    }

                    // In multi-select mode the typed name is cleared and the parameter is updated
                    // from the checks.
                    this.FieldName = null;
                    NotifyCheckedFieldsChanged();
                }
                finally
                {
                    _syncCheckedMonitor--;
                }
            }
        }

        /// <summary>
        /// Applies the predicate only to fields that currently pass the view filter.
        /// </summary>
        public void SetFieldsCheckedState(Func<FieldViewModelSimple, bool> action, bool refreshView = true)
        {
            SetFieldsCheckedState(Fields.OfType<FieldViewModelSimple>(), action, refreshView);
        }

        private void SetFieldsCheckedState(IEnumerable<FieldViewModelSimple> fields, Func<FieldViewModelSimple, bool> calculateIsSelected, bool refreshView = true)
        {
            var itemCount = 0;

            // Holding _notifyMonitor keeps each item's change from writing to the parameter, so
            // one write follows after the loop.
            _notifyMonitor++;

            try
            {
                // Fields whose IsVisible is false are never changed.
                foreach (FieldViewModelSimple item in fields.Where(f => f.IsVisible))
                {
                    var isSelected = calculateIsSelected(item);
                    // Only real changes are made and counted, so an unchanged selection produces
                    // no notification.
                    if (item.IsSelected != isSelected)
                    {
                        item.IsSelected = isSelected;
                        itemCount++;
                    }
                }

                if (itemCount > 0 & refreshView)
                    Fields.Refresh();
            }
            finally
            {
                _notifyMonitor--;

                // Runs after the monitor is released, so the parameter receives the final checks
                // once.
                if (itemCount > 0)
                    NotifyCheckedFieldsChanged();
                else if (!IsMultiselect)
                {
                    // In single-select mode, when no item changed, FieldName is cleared.
                    this.FieldName = null;
                }
            }
        }

        /// <summary>
        /// Decides whether a field appears in the view; it must pass every check below.
        /// </summary>
        private bool FilterImpl(object item)
        {
            var filterVM = this.FilterVM;

            FieldFilterType filter = filterVM.FilterType;
            // None hides every field.
            if (filter == FieldFilterType.None)
                return false;

            if (item is not FieldViewModelSimple field)
                return false;

            if (filter.HasFlag(FieldFilterType.Visible) && !field.IsVisible)
                return false;

            if (filter.HasFlag(FieldFilterType.Selected) && !field.IsSelected)
                return false;

            if (_fieldTypes != null && !_fieldTypes.Contains(field.Type))
                return false;

            // The field's own category flag must be part of the filter, so for example a text
            // field passes only while the Text flag is set.
            FieldFilterType fieldType = FieldFilterTypeUtilities.GetFilterType(field.Type);
            if ((filter & fieldType) != fieldType)
                return false;

            string filterText = filterVM.TextFilter;

            // An empty text filter passes everything; otherwise the text must occur, ignoring
            // case, in the field name or in the name of its type.
            if (string.IsNullOrEmpty(filterText)
                || field.Name.Contains(filterText, StringComparison.OrdinalIgnoreCase)
                || field.Type.ToString().Contains(filterText, StringComparison.OrdinalIgnoreCase)
            )
            {
                return true;
            }

            return false;
        }

        private bool CanToggleItems()
        {
            return IsMultiselect && !Fields.IsEmpty;
        }

        /// <summary>
        /// Copies one check state onto every item in SelectedFields.
        /// </summary>
        private void ToggleItemsImpl(FieldViewModelSimple currentField)
        {
            if (!CanToggleItems())
                return;

            bool? isSelected = null;

            // Without a current field, the new state is the opposite of the last SelectedFields
            // item's check; this needs SelectedFields to hold at least one item.
            if (currentField == null)
            {
                isSelected = !SelectedFields[SelectedFields.Count - 1].IsSelected;
            }
            else if (SelectedFields.Contains(currentField))
            {
                // A current field inside SelectedFields lends its own check state to all of them;
                // a field outside them changes nothing.
                isSelected = currentField.IsSelected;
            }

            if (isSelected != null)
            {
                // The view is not refreshed, and each change goes through the normal IsSelected
                // sync.
                SetFieldsCheckedState(SelectedFields, f => isSelected.Value, refreshView: false);
            }
        }

        #endregion

        /// <summary>
        /// Multi-select writes every checked model in list order; single-select writes the first
        /// checked model, or null when nothing is checked.
        /// </summary>
        protected virtual void UpdateParameter()
        {
            if (this._fieldsParameter != null)
                this._fieldsParameter.SelectedFields = this.CheckedFields.Select(f => f.Model).ToList();

            if (this._fieldParameter != null)
                this._fieldParameter.SelectedField = this.CheckedFields.Select(f => f.Model).FirstOrDefault();
        }

        /// <summary>
        /// Raises CheckedFields and writes to the parameter, holding the monitor so that the
        /// parameter's resulting change event does not reapply the selection.
        /// </summary>
        protected void NotifyCheckedFieldsChanged()
        {
            if (_notifyMonitor > 0)
                return;

            _notifyMonitor++;

            try
            {
                OnPropertyChanged(nameof(CheckedFields));
                UpdateParameter();
            }
            finally
            {
                _notifyMonitor--;
            }
        }

        /// <summary>
        /// Field view models are not unsubscribed here, because they were attached through the weak
        /// event manager.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!this.IsDisposed && disposing)
            {
                _parameter.PropertyChanged -= OnParameterPropertyChanged;

                ((ToolParameter2)_parameter).Validated -= FieldsControlViewModel_Validated;
                _checkedFields.CollectionChanged -= OnCheckedFieldsCollectionChanged;

                this.FilterVM.FilterChanged -= OnFilterChanged;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// True when the predicate holds for at least one item but not for all of them. It stops
        /// early once a failing item follows a match; otherwise it compares the counts at the end,
        /// so [Text, Integer] with a numeric test gives a count of 1 out of 2, which is true. An
        /// empty collection gives false.
        /// </summary>
        private static bool AnyButNotAll<T>(IEnumerable<T> collection, Func<T, bool> predicate)
        {
            int total = 0;
            var count = 0;
            foreach (T item in collection)
            {
                total++;
                if (predicate(item))
                {
                    count++;
                }
                else if (count > 0)
                    return true;
            }
            return count > 0 && count < total;
        }

        private Task Validate()
        {
            return ((ToolParameter2)this._parameter).Validate();
        }

        void IDropTarget.DragEnter(IDropInfo dropInfo) { }

        void IDropTarget.DragOver(IDropInfo dropInfo)
        {
            // Data is the dragged field and TargetItem is the field under the pointer; only a
            // dragged field that is already checked can be moved.
            if (dropInfo.Data is not FieldViewModelSimple before)
                return;

            var item = dropInfo.TargetItem as FieldViewModelSimple;
            // Return if the currently dragged item is dragged to the same index 
            if ((before == item)) return;

            // Despite the names, targetIndex is the dragged field's position and currentIndex is
            // the target's position, which is -1 when the target is null or unchecked.
            var targetIndex = _checkedFields.IndexOf(before);
            if (targetIndex < 0) return;

            var currentIndex = _checkedFields.IndexOf(item);

            // Dropping right after the field just above the dragged one, or right before the field
            // just below it, would leave the order unchanged, so no move effect is offered.
            if (dropInfo.InsertPosition.HasFlag(RelativeInsertPosition.AfterTargetItem) && currentIndex + 1 == targetIndex)
                return;

            if ((dropInfo.InsertPosition == RelativeInsertPosition.BeforeTargetItem
                 || dropInfo.InsertPosition == RelativeInsertPosition.TargetItemCenter)
                && currentIndex - 1 == targetIndex)
                return;

            // Any other position offers a move and shows an insert marker.
            dropInfo.Effects = DragDropEffects.Move | DragDropEffects.Scroll;
            dropInfo.DropTargetAdorner = DropTargetAdorners.Insert;
        }

        void IDropTarget.DragLeave(IDropInfo dropInfo) { }

        /// <summary>
        /// Reorders _checkedFields by moving the dragged field to the drop position relative to the
        /// target.
        /// </summary>
        void IDropTarget.Drop(IDropInfo dropInfo)
        {
            if (dropInfo.Data is not FieldViewModelSimple before)
                return;

            var item = dropInfo.TargetItem as FieldViewModelSimple;
            // Return if the currently dragged item is dragged to the same index 
            if ((before == item)) return;

            var targetIndex = _checkedFields.IndexOf(before);
            if (targetIndex < 0) return;

            var currentIndex = _checkedFields.IndexOf(item);
            
            // Unlike DragOver, a drop also needs the target field to be checked.
            if (currentIndex < 0) return;

            // Insert Before
            if (dropInfo.InsertPosition == RelativeInsertPosition.BeforeTargetItem)
            {
                // Moving to the target's index puts the dragged field before it: with [A,B,C,D],
                // dropping D before B calls Move(3,1) and gives [A,D,B,C].
                MoveCheckedFields(targetIndex, currentIndex);
                return;
            }

            // When dropped after the target, a field moving up goes to the target's index plus one
            // and a field moving down goes to the target's index: A after C calls Move(0,2) for
            // [B,C,A,D], and D after A calls Move(3,1) for [A,D,B,C].
            if (dropInfo.InsertPosition.HasFlag(RelativeInsertPosition.AfterTargetItem))
            {
                MoveCheckedFields(targetIndex, targetIndex > currentIndex ? currentIndex + 1 : currentIndex);
                return;
            }

            // A drop onto the centre of the target is treated as a drop before it.
            if (dropInfo.InsertPosition == RelativeInsertPosition.TargetItemCenter)
            {
                MoveCheckedFields(targetIndex, currentIndex);
            }
        }

        private void MoveCheckedFields(int oldIndex, int newIndex)
        {
            // ObservableCollection raises a Move action here, which the collection handler passes
            // on without changing any flag.
            _checkedFields.Move(oldIndex, newIndex);
            // Writes the new order to the parameter.
            NotifyCheckedFieldsChanged();
        }
    }
}
