using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using XTools.Properties;
using GongSolutions.Wpf.DragDrop;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Validation;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    /// <summary>
    /// View model class associated with the <see cref="FieldsControl"/> view.
    /// </summary>
    public partial class FieldsControlViewModel : ControlViewModelBase, System.Windows.IWeakEventListener, GongSolutions.Wpf.DragDrop.IDropTarget
    {
        /// <summary>
        /// A dictionary of filter types and the set of field data types they filter.
        /// </summary>
        private readonly Dictionary<FieldFilterType, HashSet<FieldType>> FieldTypesByCategory = new Dictionary<FieldFilterType, HashSet<FieldType>>()
        {
            {
                FieldFilterType.Numeric, new HashSet<FieldType>
                {
                    FieldType.SmallInteger,
                    FieldType.Integer,
                    FieldType.Single,
                    FieldType.Double
                }
            },
            {
                FieldFilterType.Text,
                new HashSet<FieldType>
                {
                    FieldType.String
                }
            },
            {
                FieldFilterType.Date,
                new HashSet<FieldType>
                {
                    FieldType.Date
                }
            },
        };

        /// <summary>
        /// Occurs when the selection has changed.
        /// </summary>
        public event EventHandler SelectionChanged;

        // backing collection for Fields property
        private readonly ObservableCollection<FieldViewModelSimple> _fields;

        // backing collection for SelectedFields property
        private readonly ObservableCollection<FieldViewModelSimple> _selectedFields;

        // backing collection for CheckedFields property
        private readonly ObservableCollection<FieldViewModelSimple> _checkedFields;

        // backing value for FilterType property
        private FieldFilterType _filterType;

        // backing field for ToggleSelectedItemsCommand property
        ICommand _toggleSelectedItemsCmd;

        // backing field for ClearTextFilterCommand property
        ICommand _clearTextFilterCmd;

        // backing field for CheckAllCommand property
        ICommand _checkAllCmd;

        // backing field for CheckNoneCommand property
        ICommand _checkNoneCmd;

        // backing field for InvertCheckedStateCommand property
        ICommand _invertCheckedStateCmd;

        // counter to help determine when to suppress events and perform other tasks.
        private int _monitorCounter = 0;

        // backing field for TextFilter property
        private string _textFilter;

        // backing field for TextFilterWatermark property
        private string _textFilterWatermark;

        // backing field for TextFilterDescription property
        private string _textFilterDescription;

        // backing field for CaptionTextBlockLabel property
        private string _captionTextBlockLabel;

        /// <summary>
        /// Gets or sets a value indicating whether the filter button for numeric fields is displayed.
        /// </summary>
        private bool _showNumericFilterButton;

        /// <summary>
        /// Gets or sets a value indicating whether the filter button for text fields is displayed.
        /// </summary>
        private bool _showTextFilterButton;

        /// <summary>
        /// Gets or sets a value indicating whether the filter button for date fields is displayed.
        /// </summary>
        private bool _showDateFilterButton;

        /// <summary>
        /// Gets or sets a value indicating whether the filter button for other fields is displayed.
        /// </summary>
        private bool _showOtherFilterButton;

        /// <summary>
        /// Gets or sets a value indicating whether the filter button for selected fields is displayed.
        /// </summary>
        private bool _showSelectedOnlyFilterButton;

        /// <summary>
        /// Gets or sets a value indicating whether the auto completion functionality should be shown with the view.
        /// </summary>
        private bool _showAutoCompleteBox;

        // backing field for Enabled property
        private bool _enabled;

        // backing field for Tooltip property
        private string _tooltip;

        // backing field for Label property
        private string _label;

        // backing field for Watermark property
        private string _watermark;

        // indicates whether it supports selecting multiple fields or only one at a time
        private readonly bool _isMultiselect;

        // set of field type to include instead of using FieldFilterType
        private HashSet<FieldType> _fieldTypes;

        // parameter field name is bound to
        protected readonly IToolParameter _parameter;

        private readonly bool _filterOids;

        // FieldName property backing field
        private string _fieldName;

        /// <summary>
        /// Gets a value indicating whether the object ID fields are left out of the list.
        /// </summary>
        public bool FilterOIDs => _filterOids;

        /// <summary>
        /// Gets or sets the statistics property type to changed by.
        /// </summary>
        public StatisticsPropertyType? ChangedByStatisticsProperty { get; set; }

        /// <summary>
        /// Gets or sets the type of changed by.
        /// </summary>
        /// <value>
        /// The type of changed by.
        /// </value>
        public FieldsChangedByType ChangingBy { get; set; } = FieldsChangedByType.Keyboard;

        #region WPF Context Binding Properties

        // Fields property backing field
        private ICollectionView _fieldsBrowsable;

        /// <summary>
        /// Gets the filtered collection bound by the view.
        /// </summary>
        public ICollectionView Fields
        {
            get => _fieldsBrowsable;
            private set => _fieldsBrowsable = value;
        }

        /// <summary>
        /// Gets the collection of selected field view models in the view.
        /// </summary>
        public IList<FieldViewModelSimple> SelectedFields => _selectedFields;

        /// <summary>
        /// Gets the collection of checked field view models in the view.
        /// </summary>
        public IList<FieldViewModelSimple> CheckedFields => _checkedFields;

        /// <summary>
        /// Gets the field name representing the first checkbox.
        /// </summary>
        public string FieldName
        {
            get { return _fieldName; }
            set
            {
                SetFieldName(value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the control is enabled.
        /// </summary>
        public bool Enabled
        {
            get
            {
                if (_parameter == null)
                    return _enabled;

                return _enabled = _parameter.IsEnabled();
            }

            set
            {
                if (this.Enabled != value)
                {
                    NotifyPropertyChanging(nameof(Enabled));
                    _enabled = value;
                    _parameter?.SetParameterValueEnabled(value);
                    NotifyPropertyChanged(nameof(Enabled));
                }
            }
        }

        /// <summary>
        /// Gets or sets the label to associate with the control.
        /// </summary>
        public string Label
        {
            get
            {
                if (!string.IsNullOrEmpty(_label) || _parameter == null)
                    return _label;

                return _label = _parameter.GetParameterValueLabel();
            }
            set
            {
                NotifyPropertyChanging(nameof(Label));
                _label = value;
                NotifyPropertyChanged(nameof(Label));
            }
        }

        /// <summary>
        /// Gets or sets the tooltip to associate with the control.
        /// </summary>
        public string Tooltip
        {
            get
            {
                if (!string.IsNullOrEmpty(_tooltip) || _parameter == null)
                    return _tooltip;

                return _tooltip = _parameter.GetParameterValueTooltip();
            }
            set
            {
                NotifyPropertyChanging(nameof(Tooltip));
                _tooltip = value;
                NotifyPropertyChanged(nameof(Tooltip));
            }
        }

        /// <summary>
        /// Gets or sets the watermark to display in the field name box.
        /// </summary>
        public string Watermark
        {
            get
            {
                if (!string.IsNullOrEmpty(_watermark))
                    return _watermark;
                string label = _parameter != null ? _parameter.GetParameterValueWatermark() : null;
                _watermark = string.IsNullOrWhiteSpace(label) ? Resources.FieldsControlSpecifyFields : label;

                return _watermark;
            }
            set
            {
                NotifyPropertyChanging(nameof(Watermark));
                _watermark = value;
                NotifyPropertyChanged(nameof(Watermark));
            }
        }

        /// <summary>
        /// Gets the label for the text block preceding the filters and filtered way.
        /// </summary>
        /// <value>
        /// Defaults to 'Fields' for single value, or 'Available Fields' for multiselect.
        /// </value>
        public string CaptionTextBlockLabel
        {
            get
            {
                if (!string.IsNullOrEmpty(_captionTextBlockLabel))
                    return _captionTextBlockLabel;
                return _isMultiselect ? Resources.FieldsControlAvailableFields : Resources.FieldsControlFields;
            }
            set { _captionTextBlockLabel = value; }
        }

        /// <summary>
        /// Gets or sets the text to show in the text filter as a watermark when the text box is empty.
        /// </summary>
        public string TextFilterWatermark
        {
            get
            {
                if (string.IsNullOrEmpty(_textFilterWatermark))
                    return Resources.FieldsControlSpecifyExpression;
                return _textFilterWatermark;
            }
            set
            {
                if (string.Equals(value, _textFilterWatermark))
                    return;
                _textFilterWatermark = value;
            }
        }
        /// <summary>
        /// Gets or sets the description of the text filter that appears when mouse hovers over the text filter button.
        /// </summary>
        public string TextFilterDescription
        {
            get
            {
                if (string.IsNullOrEmpty(_textFilterDescription))
                    return Resources.FieldsControlEnterExpressions;
                return _textFilterDescription;
            }
            set
            {
                if (string.Equals(value, _textFilterDescription))
                    return;
                _textFilterDescription = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the control has a valid value (i.e., it's complete).
        /// </summary>
        public virtual bool Complete
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(ErrorMessage))
                    return false;
                if (_parameter == null)
                    return true;
                if (_parameter.IsValueEmpty())
                    return _parameter.GetParameterType() == ParameterType.Optional;

                return true;
            }
        }

        #endregion WPF Context Binding Properties

        /// <summary>
        /// Gets a value indicating whether this instance is a multiselect.
        /// </summary>
        public bool IsMultiselect => _isMultiselect;

        #region WPF Data Binding Properties

        /// <summary>
        /// Gets or sets the text used to filter the fields by name or alias.
        /// </summary>
        public string TextFilter
        {
            get => _textFilter;
            set
            {
                if (value != null)
                    value = value.Trim();

                if (string.Equals(_textFilter, value, StringComparison.OrdinalIgnoreCase))
                    return;

                NotifyPropertyChanging(nameof(TextFilter));
                _textFilter = value;
                NotifyPropertyChanged(nameof(TextFilter));
                _fieldsBrowsable.Refresh();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the view should show fields the user has selected in the set of fields filter.
        /// </summary>
        public bool ShowCheckedFields
        {
            get => (_filterType & FieldFilterType.Selected) == FieldFilterType.Selected;
            set
            {
                if (ShowCheckedFields == value)
                    return;

                NotifyPropertyChanging(nameof(ShowCheckedFields));
                if (value)
                    _filterType |= FieldFilterType.Selected;
                else
                    _filterType &= (~FieldFilterType.Selected);

                NotifyPropertyChanged(nameof(ShowCheckedFields));
                _fieldsBrowsable.Refresh();
                NotifyPropertyChanged(nameof(AreAllItemsChecked));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the filter should suppress fields that are not numeric.
        /// </summary>
        public bool ShowNumericFields
        {
            get => (_filterType & FieldFilterType.Numeric) == FieldFilterType.Numeric;
            set
            {
                if (ShowNumericFields == value)
                    return;

                NotifyPropertyChanging(nameof(ShowNumericFields));
                if (value)
                    _filterType |= FieldFilterType.Numeric;
                else
                    _filterType &= (~FieldFilterType.Numeric);

                NotifyPropertyChanged(nameof(ShowNumericFields));
                _fieldsBrowsable.Refresh();
                NotifyPropertyChanged(nameof(AreAllItemsChecked));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the filter should suppress fields that are not dates.
        /// </summary>
        public bool ShowDateFields
        {
            get => (_filterType & FieldFilterType.Date) == FieldFilterType.Date;
            set
            {
                if (ShowDateFields == value)
                    return;

                NotifyPropertyChanging(nameof(ShowDateFields));
                if (value)
                    _filterType |= FieldFilterType.Date;
                else
                    _filterType &= (~FieldFilterType.Date);

                NotifyPropertyChanged(nameof(ShowDateFields));
                _fieldsBrowsable.Refresh();
                NotifyPropertyChanged(nameof(AreAllItemsChecked));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the filter should suppress fields that are not text.
        /// </summary>
        public bool ShowTextFields
        {
            get => (_filterType & FieldFilterType.Text) == FieldFilterType.Text;
            set
            {
                if (ShowTextFields == value)
                    return;

                NotifyPropertyChanging(nameof(ShowTextFields));
                if (value)
                    _filterType |= FieldFilterType.Text;
                else
                    _filterType &= (~FieldFilterType.Text);

                NotifyPropertyChanged(nameof(ShowTextFields));
                _fieldsBrowsable.Refresh();
                NotifyPropertyChanged(nameof(AreAllItemsChecked));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the filter should suppress fields not contained by the categories above.
        /// </summary>
        public bool ShowOtherFields
        {
            get => (_filterType & FieldFilterType.Other) == FieldFilterType.Other;
            set
            {
                if (ShowOtherFields == value)
                    return;

                NotifyPropertyChanging(nameof(ShowOtherFields));
                if (value)
                    _filterType |= FieldFilterType.Other;
                else
                    _filterType &= (~FieldFilterType.Other);

                NotifyPropertyChanged(nameof(ShowOtherFields));
                _fieldsBrowsable.Refresh();
                NotifyPropertyChanged(nameof(AreAllItemsChecked));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the filter button for numeric fields is displayed.
        /// </summary>
        public bool ShowNumericFilterButton
        {
            get => _showNumericFilterButton;
            set
            {
                if (_showNumericFilterButton == value)
                    return;

                NotifyPropertyChanging(nameof(ShowNumericFilterButton));
                _showNumericFilterButton = value;
                NotifyPropertyChanged(nameof(ShowNumericFilterButton));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the filter button for other fields is displayed.
        /// </summary>
        public bool ShowOtherFilterButton
        {
            get => _showOtherFilterButton;
            set
            {
                if (_showOtherFilterButton == value)
                    return;

                NotifyPropertyChanging(nameof(ShowOtherFilterButton));
                _showOtherFilterButton = value;
                NotifyPropertyChanged(nameof(ShowOtherFilterButton));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the filter button for text fields is displayed.
        /// </summary>
        public bool ShowTextFilterButton
        {
            get => _showTextFilterButton;
            set
            {
                if (_showTextFilterButton == value)
                    return;

                NotifyPropertyChanging(nameof(ShowTextFilterButton));
                _showTextFilterButton = value;
                NotifyPropertyChanged(nameof(ShowTextFilterButton));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the filter button for date fields is displayed.
        /// </summary>
        public bool ShowDateFilterButton
        {
            get => _showDateFilterButton;
            set
            {
                if (_showDateFilterButton == value)
                    return;

                NotifyPropertyChanging(nameof(ShowDateFilterButton));
                _showDateFilterButton = value;
                NotifyPropertyChanged(nameof(ShowDateFilterButton));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the filter button for selected fields is displayed.
        /// </summary>
        public bool ShowSelectedOnlyFilterButton
        {
            get => _showSelectedOnlyFilterButton;
            set
            {
                if (_showSelectedOnlyFilterButton == value)
                    return;

                NotifyPropertyChanging(nameof(ShowSelectedOnlyFilterButton));
                _showSelectedOnlyFilterButton = value;
                NotifyPropertyChanged(nameof(ShowSelectedOnlyFilterButton));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the auto completion functionality should be shown with the view.
        /// </summary>
        public bool ShowAutoCompleteBox
        {
            get => _showAutoCompleteBox;
            set
            {
                if (value == _showAutoCompleteBox)
                    return;

                NotifyPropertyChanging(nameof(ShowAutoCompleteBox));
                _showAutoCompleteBox = value;
                NotifyPropertyChanged(nameof(ShowAutoCompleteBox));
            }
        }

        /// <summary>
        /// Gets or sets the field types.
        /// </summary>
        /// <value>
        /// The field types.
        /// </value>
        public IEnumerable<FieldType> FieldTypes
        {
            get { return _fieldTypes; }
            set
            {
                _fieldTypes = value == null ? null : new HashSet<FieldType>(value);

                NumericFieldTypesChecked = AnyButNotAll(_fieldTypes, FieldTypesByCategory[FieldFilterType.Numeric].Contains);
                TextFieldTypesChecked = AnyButNotAll(_fieldTypes, FieldTypesByCategory[FieldFilterType.Text].Contains);
                DateFieldTypesChecked = AnyButNotAll(_fieldTypes, FieldTypesByCategory[FieldFilterType.Date].Contains);
                var categorizedTypes = FieldTypesByCategory
                    .Values
                    .SelectMany(c => c)
                    .ToHashSet();
                OtherFieldTypesChecked = AnyButNotAll(_fieldTypes, t => !categorizedTypes.Contains(t));

                _fieldsBrowsable.Refresh();
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Gets a command for toggling the selected items between checked and unchecked.
        /// </summary>
        public ICommand ToggleSelectedItemsCommand => _toggleSelectedItemsCmd ??= new RelayCommand(p => ToggleItemsImpl(p as FieldViewModelSimple), _ => CanToggleItems());

        /// <summary>
        /// Gets a command for clearing the text filter.
        /// </summary>
        public ICommand ClearTextFilterCommand => _clearTextFilterCmd ??= new RelayCommand(_ => { TextFilter = null; });

        /// <summary>
        /// Gets a command for checking all items.
        /// </summary>
        public ICommand CheckAllCommand => _checkAllCmd ??= new RelayCommand(_ => SetFieldsCheckedState(_fields, f => true), _ => IsMultiselect);

        /// <summary>
        /// Gets a command for unchecking all items.
        /// </summary>
        public ICommand CheckNoneCommand => _checkNoneCmd ??= new RelayCommand(_ => SetFieldsCheckedState(_fields, f => false), _ => IsMultiselect);

        /// <summary>
        /// Gets a command for toggling the check state for all items.
        /// </summary>
        public ICommand InvertCheckedStateCommand => _invertCheckedStateCmd ??= new RelayCommand(_ => SetFieldsCheckedState(_fields, f => !f.IsChecked), _ => IsMultiselect);

        /// <summary>
        /// Gets a value indicating whether all items are checked.
        /// </summary>
        public bool AreAllItemsChecked
        {
            get
            {
                if (!IsMultiselect || _fieldsBrowsable.IsEmpty)
                    return false;

                if (_fieldsBrowsable.CurrentItem is FieldViewModelSimple cur && !cur.IsChecked)
                    return false;

                return _fieldsBrowsable.OfType<FieldViewModelSimple>().All(f => f.IsChecked);
            }

            set
            {
                this.SetFieldsCheckedState(_fields, f => value);
            }
        }

        #endregion Commands

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FieldsControlViewModel"/> class.
        /// </summary>
        /// <param name="supportMultiselect">if set to <c>true</c> [support multiselect].</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="filterOids"></param>
        public FieldsControlViewModel(bool supportMultiselect = true, IToolParameter parameter = null, bool filterOids = false)
        {
            _fields = new ObservableCollection<FieldViewModelSimple>();
            _selectedFields = new ObservableCollection<FieldViewModelSimple>();
            _checkedFields = new ObservableCollection<FieldViewModelSimple>();
            _filterType = FieldFilterType.All;

            _showNumericFilterButton = true;
            _showTextFilterButton = true;
            _showDateFilterButton = true;
            _showOtherFilterButton = true;
            _showSelectedOnlyFilterButton = true;
            _showAutoCompleteBox = true;
            _enabled = true;

            _isMultiselect = supportMultiselect;

            Fields = CollectionViewSource.GetDefaultView(_fields);
            if (Fields is ICollectionViewLiveShaping live)
            {
                live.IsLiveSorting = true;
                live.IsLiveFiltering = true;
                live.LiveFilteringProperties.Add(nameof(FieldViewModelSimple.IsChecked));
            }

            Fields.Filter = FilterImpl;

            // Only monitor text events if the parent is a parameter control view model.
            // Otherwise leave it up to the users of the control to determine what to do in a validation event.
            _parameter = parameter;
            if (_parameter != null)
            {
                _parameter.PropertyChanged += FieldsControlViewModel_PropertyChanged;
                _parameter.DependentParameterChanged += FieldsControlViewModel_DependentParameterChanged;
                ((ToolParameter2)_parameter).Validated += FieldsControlViewModel_Validated;
            }
            _filterOids = filterOids;
        }

        private void FieldsControlViewModel_Validated(IToolParameter parameter, IValidationResult validationResult)
        {
            var requestedFieldName = FieldName;
            if (_fields != null && !string.IsNullOrEmpty(requestedFieldName) && !_fields.Any(a => string.Compare(requestedFieldName, a.Name, true) == 0))
                validationResult.AddError(_isMultiselect ? Resources.ValidationFieldRequired : string.Format(Resources.ValidationValueNotFound, requestedFieldName), ValidationMessageCode.None);

            NotifyValidated(nameof(FieldName), validationResult, true);
        }

        private async void FieldsControlViewModel_DependentParameterChanged(IToolParameter parameter)
        {
            var dependentParameters = _parameter.DependentParameters;
            if (dependentParameters == null || !dependentParameters.Contains(parameter) || !(parameter is IAttributeTableParameter attrTbl))
                return;

            var ps = _parameter as IFieldsBasedParameter;
            if (ps == null)
                return;

            IField[] fields = new IField[0];
            var fieldCollection = attrTbl.Fields;
            if (fieldCollection != null)
                fields = await fieldCollection.ToArrayAsync<IField>();

            ps.DependentFields = fields;
        }

        #endregion Contructors

        #region Event Handlers

        private void FieldsControlViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var parentCtrl = _parameter as IFieldsBasedParameter;

            if (parentCtrl != null && (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == PropertyNames.Parameter.Fields))
                Initialize(parentCtrl.Fields, FilterOIDs);

            // Add/Remove checked fields when a new parameter is assigned.
            if (_monitorCounter == 0)
            {
                if (_parameter is IFieldsParameter && (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == PropertyNames.Parameter.SelectedFields))
                {
                    var values = (_parameter as IFieldsParameter).GetFields()?.Select(f => f.Name).ToHashSet();
                    SetCheckedFields(values);
                }

                if (_parameter is IFieldParameter && (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == PropertyNames.Parameter.Field))
                {
                    var field = (_parameter as IFieldParameter).Field;
                    SetCheckedFields(field is null ? null : new[] { field.Name });
                }
            }

            if (string.IsNullOrEmpty(e.PropertyName) || (IsMultiselect && e.PropertyName == PropertyNames.Control.Value))
            {
                NotifyPropertyChanged(string.Empty);
                return;
            }

            // Propagate the UI enabled state.
            if (e.PropertyName == PropertyNames.Control.Enabled)
            {
                _enabled = ((IToolParameter)sender).IsEnabled();
                NotifyPropertyChanged(nameof(Enabled));
            }
        }

        /// <summary>
        /// Creates the field view model.
        /// Override this method in order to pass unique field identifier (in a constructor of <see cref="FieldViewModelSimple"/> or <see cref="StatisticsFieldViewModelSimple"/>) recognized by your processing tool.
        /// </summary>
        /// <param name="xtField">The field frome Methods</param>
        /// <returns></returns>
        protected virtual FieldViewModelSimple CreateFieldViewModel(IField xtField)
        {
            return new FieldViewModelSimple(xtField);
        }

        /// <summary>
        /// Wires the property changed event.
        /// </summary>
        /// <param name="fieldViewModel">The field view model.</param>
        protected virtual void WirePropertyChangedEvent(FieldViewModelSimple fieldViewModel)
        {
            PropertyChangedEventManager.AddListener(fieldViewModel, this, nameof(FieldViewModelSimple.IsChecked));
        }

        /// <summary>
        /// Handles the property changed event.
        /// </summary>
        /// <param name="fieldViewModel">The field view model.</param>
        /// <param name="propertyName">Name of the property.</param>
        protected virtual void HandleFieldViewModelPropertyChanged(FieldViewModelSimple fieldViewModel, string propertyName)
        {
            if (propertyName == nameof(FieldViewModelSimple.IsChecked))
            {
                StatisticsPropertyType? oldChangedBy = ChangedByStatisticsProperty;
                if (oldChangedBy.HasValue)
                    NotifyPropertyValueChanged(oldChangedBy.Value, ChangingBy);
                if (fieldViewModel.IsChecked)
                {
                    if (!_checkedFields.Contains(fieldViewModel))
                        _checkedFields.Add(fieldViewModel);
                }
                else
                    _checkedFields.Remove(fieldViewModel);

                if (_isMultiselect)
                {
                    SetFieldName(null);
                    NotifyCheckedFieldsChanged();
                }
                else
                {
                    FieldViewModelSimple fvm = _checkedFields.FirstOrDefault();
                    if (fvm != null)
                        SetFieldName(fvm.Name);
                }
            }
        }

        // called by ListCollectionView.Filter
        private bool FilterImpl(object item)
        {
            if (_filterType == FieldFilterType.None)
                return false;

            var field = item as FieldViewModelSimple;
            if (field == null)
                return false;

            if ((_filterType & FieldFilterType.Selected) == FieldFilterType.Selected)
            {
                if (field.IsChecked == false)
                    return false;
            }

            // The selected types are specified by the tool.
            if (_fieldTypes != null && !_fieldTypes.Contains(field.Type))
                return false;

            FieldFilterType fieldCategory;
            switch (field.Type)
            {
                case FieldType.SmallInteger:
                case FieldType.Integer:
                case FieldType.Single:
                case FieldType.Double:
                    fieldCategory = FieldFilterType.Numeric;
                    break;
                case FieldType.Date:
                    fieldCategory = FieldFilterType.Date;
                    break;
                case FieldType.String:
                    fieldCategory = FieldFilterType.Text;
                    break;
                default:
                    fieldCategory = FieldFilterType.Other;
                    break;
            }
            if ((_filterType & fieldCategory) != fieldCategory)
                return false;

            if (!string.IsNullOrEmpty(TextFilter))
            {
                if (field.Name.IndexOf(TextFilter, System.StringComparison.OrdinalIgnoreCase) < 0 &&
                    field.Alias.IndexOf(TextFilter, System.StringComparison.OrdinalIgnoreCase) < 0)
                    return false;
            }

            return true;
        }

        private bool CanToggleItems()
        {
            return IsMultiselect && !_fieldsBrowsable.IsEmpty;
        }

        private void ToggleItemsImpl(FieldViewModelSimple currentField)
        {
            if (!IsMultiselect)
                return;

            bool? setCheckVal = null;
            // Without a clicked item, toggle the state of the last selected item.
            if (currentField == null)
                setCheckVal = !SelectedFields[SelectedFields.Count - 1].IsChecked;
            else if (SelectedFields.Contains(currentField)) // Apply the state of the clicked item
                setCheckVal = currentField.IsChecked;

            if (setCheckVal.HasValue)
                SetFieldsCheckedState(SelectedFields, f => setCheckVal.Value, false);
        }
        #endregion Event Handlers

        /// <summary>
        /// Called when the view model is initialized.
        /// </summary>
        protected virtual void OnInitialize()
        {
        }

        /// <summary>
        /// Raises the <see cref="SelectionChanged"/> event.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected virtual void OnSelectionChanged(EventArgs e)
        {
            _monitorCounter++;
            try
            {
                var handler = SelectionChanged;
                if (handler != null)
                    handler(this, e);

            }
            finally
            {
                _monitorCounter--;
            }
        }

        #region Private Methods

        /// <summary>
        /// Notifies the checked fields changed.
        /// </summary>
        protected void NotifyCheckedFieldsChanged()
        {
            if (_monitorCounter > 0)
                return;

            NotifyPropertyChanged(nameof(AreAllItemsChecked));
            OnSelectionChanged(EventArgs.Empty);
        }

        // Used by the FieldTypes setter
        private static bool AnyButNotAll<T>(IEnumerable<T> collection, Func<T, bool> predicate)
        {
            if (collection == null)
                return false;

            var numItems = 0;
            var numChecked = 0;
            foreach (var item in collection)
            {
                numItems++;
                if (predicate(item))
                    numChecked++;
                else if (numChecked > 0)
                    return true;
            }

            return numChecked > 0 ? numChecked < numItems : false;
        }

        /// <summary>
        /// Sets all fields based on the predicate given.
        /// </summary>
        /// <param name="action">Given true, will select the row.  Otherwise unselects.</param>
        private void SetFieldsCheckedState(IEnumerable<FieldViewModelSimple> fields, Func<FieldViewModelSimple, bool> action, bool refreshView = true)
        {
            var updateCount = 0;
            _monitorCounter++;
            try
            {
                bool addField;
                foreach (var f in fields)
                {
                    addField = action(f);
                    if (addField && !f.IsChecked)
                    {
                        f.IsChecked = addField; // We know this will cause it to update.
                        updateCount++;
                    }
                    else if (!addField && f.IsChecked)
                    {
                        f.IsChecked = addField; // We know this will cause it to update.
                        updateCount++;
                    }
                }
                if (updateCount > 0 && refreshView)
                    _fieldsBrowsable.Refresh();
            }
            finally
            {
                _monitorCounter--;
                if (updateCount > 0)
                    NotifyCheckedFieldsChanged();
                else if (!IsMultiselect)
                    SetFieldName(null);
            }
        }
        #endregion Private Methods

        #region ValidateFieldName()

        private async Task ValidateFieldName()
        {
            if (_parameter != null)
                await ((ToolParameter2)_parameter).Validate();
        }
        #endregion ValidateFieldName()

        /// <summary>
        /// Sets the checked fields.
        /// </summary>
        /// <param name="fieldNames">The field names.</param>
        public void SetCheckedFields(IEnumerable<string> fieldNames)
        {
            SetFieldsCheckedState(_fields, a => fieldNames != null && fieldNames.Contains(a.Name, StringComparer.OrdinalIgnoreCase), false);
        }

        /// <summary>
        /// Sets the name of the text box for the field (should not be called by multi-select controls).
        /// </summary>
        protected void SetFieldName(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                value = null;
            if (string.Equals(_fieldName, value))
                return;

            NotifyPropertyChanging(nameof(FieldName));
            _fieldName = value;
            if (!_isMultiselect)
            {
                if (_checkedFields.Count > 0 && (_fieldName == null || string.Compare(_fieldName, _checkedFields[0].Name, true) != 0))
                    _checkedFields[0].IsChecked = false;
                NotifyCheckedFieldsChanged();
            }
            NotifyPropertyChanged(nameof(FieldName));

            Task.Run(async () =>
            {
                try
                {
                    await ValidateFieldName();
                }
                catch (Exception exc)
                {
                    Common.ErrorReport.ErrorMessage(exc, Resources.AppTitleArcGIS);
                }
            });
        }

        /// <summary>
        /// Initializes the specified fields.
        /// </summary>
        /// <param name="fields">The fields.</param>
        /// <param name="filterOID"></param>
        internal void Initialize(IEnumerable<IField> fields, bool filterOID = false)
        {
            IField field;
            FieldViewModelSimple fieldVM;

            _checkedFields.Clear();
            _fields.Clear();
            if (fields != null)
            {
                using (var fieldCollection = fields.GetEnumerator())
                {
                    while (fieldCollection.MoveNext())
                    {
                        field = fieldCollection.Current;
                        fieldVM = CreateFieldViewModel(field);
                        // Do not allow user to check the OID.
                        if (!filterOID || field.FieldType != FieldType.OID)
                        {
                            _fields.Add(fieldVM);
                            if (fieldVM.IsChecked)
                                _checkedFields.Add(fieldVM);
                            WirePropertyChangedEvent(fieldVM);
                        }
                    }
                }
            }
            NotifyPropertyChanged(nameof(AreAllItemsChecked));
            OnInitialize();
        }

        /// <summary>
        /// Initializes the specified fields.
        /// </summary>
        /// <param name="fields">The fields.</param>
        internal async Task Initialize(IFieldCollection fields)
        {
            _checkedFields.Clear();
            _fields.Clear();
            if (fields != null)
            {
                foreach (var fieldTask in await fields.GetFieldsAsync())
                {
                    var field = await fieldTask;
                    var fieldViewModel = CreateFieldViewModel(field);
                    _fields.Add(fieldViewModel);
                    if (fieldViewModel.IsChecked)
                        _checkedFields.Add(fieldViewModel);
                    WirePropertyChangedEvent(fieldViewModel);
                }
            }

            NotifyPropertyChanged(nameof(AreAllItemsChecked));
            OnInitialize();
        }

        #region DragDrop Support
        /// <summary>
        /// Determines whether this instance can drop the specified drop information.
        /// </summary>
        /// <param name="dropInfo">The drop information.</param>
        public void DragOver(GongSolutions.Wpf.DragDrop.IDropInfo dropInfo)
        {
            var sourceItem = dropInfo.Data as FieldViewModelSimple;
            if (sourceItem == null)
                return;

            int sourceIndex = _checkedFields.IndexOf(sourceItem);
            if (sourceIndex < 0)
                return;

            var targetItem = dropInfo.TargetItem as FieldViewModelSimple;
            if (sourceItem == targetItem)
                return;

            int targetIndex = _checkedFields.IndexOf(targetItem);

            if (dropInfo.InsertPosition.HasFlag(RelativeInsertPosition.BeforeTargetItem) && (targetIndex + 1) == sourceIndex)
                return;

            if ((dropInfo.InsertPosition == RelativeInsertPosition.None || dropInfo.InsertPosition == RelativeInsertPosition.AfterTargetItem) &&
                (targetIndex - 1) == sourceIndex)
                return;

            dropInfo.Effects = DragDropEffects.Move | DragDropEffects.Scroll;
            dropInfo.DropTargetAdorner = DropTargetAdorners.Insert;
        }

        /// <summary>
        /// Executes the drop action.
        /// </summary>
        /// <param name="dropInfo">The drop information.</param>
        public void Drop(GongSolutions.Wpf.DragDrop.IDropInfo dropInfo)
        {
            var sourceItem = dropInfo.Data as FieldViewModelSimple;
            if (sourceItem == null)
                return;

            int sourceIndex = _checkedFields.IndexOf(sourceItem);
            if (sourceIndex < 0)
                return;

            var targetItem = dropInfo.TargetItem as FieldViewModelSimple;
            if (sourceItem == targetItem)
                return;

            int targetIndex = _checkedFields.IndexOf(targetItem);
            if (targetIndex < 0)
                return;

            if (dropInfo.InsertPosition == RelativeInsertPosition.None)
                MoveCheckedFields(sourceIndex, targetIndex);
            else if (dropInfo.InsertPosition.HasFlag(RelativeInsertPosition.BeforeTargetItem))
                MoveCheckedFields(sourceIndex, sourceIndex > targetIndex ? targetIndex + 1 : targetIndex);
            else if (dropInfo.InsertPosition == RelativeInsertPosition.AfterTargetItem)
                MoveCheckedFields(sourceIndex, targetIndex);
        }

        private void MoveCheckedFields(int oldIndex, int newIndex)
        {
            _checkedFields.Move(oldIndex, newIndex);
            NotifyCheckedFieldsChanged();
        }
        #endregion

        #region IWeakEventListener Members

        bool System.Windows.IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            var sendItem = sender as FieldViewModelSimple;
            var args = e as PropertyChangedEventArgs;
            if (sendItem != null && args != null)
                HandleFieldViewModelPropertyChanged(sendItem, args.PropertyName);

            return true;
        }
        #endregion
    }
}
