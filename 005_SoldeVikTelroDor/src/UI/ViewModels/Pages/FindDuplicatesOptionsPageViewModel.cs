/*
 * Builds the general options page of a duplicate-finding tool: whether duplicates are removed,
 * which records are output, the grouping index type and the index field name. The two enum
 * switches are wrapped in child control view models. The index type and field name are exposed
 * directly as bindable properties that write through to their parameters. Handlers on those two
 * parameters store validation results in the page's validation store and re-raise change
 * notifications, which keeps completeness and error text current. Both completeness and error text
 * depend on the remove-duplicates setting, and keeping duplicates requires a non-blank index field
 * name.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Input;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Validation;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public sealed class FindDuplicatesOptionsPageViewModel : ParameterPageViewModel
    {
        private readonly EnumValueParameter<ActionType> _removeDuplicatesParameter;
        private readonly EnumValueParameter<OutputRecordsOption> _outputRecordsParameter;
        private readonly EnumValueParameter<GroupingIndexType> _indexTypeParameter;
        private readonly StringValueParameter _indexFieldNameParameter;
        private readonly EnumAsBooleanControlViewModel<ActionType> _removeDuplicatesValueViewModel;
        private readonly EnumAsBooleanControlViewModel<OutputRecordsOption> _outputRecordsValueViewModel;
        private readonly ICommand _clearIndexFieldsCommand;

        public FindDuplicatesOptionsPageViewModel(EnumValueParameter<ActionType> removeDuplicatesParameter,
                                        EnumValueParameter<OutputRecordsOption> outputRecordsParameter,
                                        EnumValueParameter<GroupingIndexType> indexTypeParameter,
                                        StringValueParameter indexFieldNameParameter,
                                        OutputRecordsOption defaultOutputRecordsValue,
                                        string defaultIndexFieldName)
            : base(new IToolParameter[] { removeDuplicatesParameter, outputRecordsParameter, indexTypeParameter, indexFieldNameParameter })
        {
            _removeDuplicatesParameter = removeDuplicatesParameter;
            _outputRecordsParameter = outputRecordsParameter;
            _indexTypeParameter = indexTypeParameter;
            _indexFieldNameParameter = indexFieldNameParameter;
            // The default output option is written to the parameter before its control view model
            // is created on top of it.
            _outputRecordsParameter.SetValue(defaultOutputRecordsValue);
            _title = OptionsPageNames.Options;
            _removeDuplicatesValueViewModel = new EnumAsBooleanControlViewModel<ActionType>(_removeDuplicatesParameter, ActionType.REMOVE, ActionType.DO_NOT_REMOVE);
            // The output choice is shown as a two-state control over DUPLICATES and ALL.
            _outputRecordsValueViewModel = new EnumAsBooleanControlViewModel<OutputRecordsOption>(_outputRecordsParameter, OutputRecordsOption.DUPLICATES, OutputRecordsOption.ALL);
            RegisterChildViewModel(_removeDuplicatesValueViewModel);
            RegisterChildViewModel(_outputRecordsValueViewModel);

            // Clearing goes through the IndexFieldName property rather than the parameter, so the
            // setter's validation and change notification run just as for a typed edit. The
            // command does nothing when the name is already empty.
            _clearIndexFieldsCommand = WpfHelpers.CreateCommand(o =>
            {
                IndexFieldName = string.Empty;
            });

            // These handlers are attached before the default field name is assigned below, so they
            // see that assignment like any later edit.
            _indexFieldNameParameter.PropertyChanged += _indexFieldNameParameter_PropertyChanged;
            _indexFieldNameParameter.Validated += _indexFieldNameParameter_Validated;

            _indexTypeParameter.PropertyChanged += _indexTypeParameter_PropertyChanged;
            _indexTypeParameter.Validated += _indexTypeParameter_Validated;
            // This assignment runs through the setter, which acts only when the default differs
            // from the parameter's current value.
            IndexFieldName = defaultIndexFieldName;
        }

        /// <summary>
        /// Parameter-level validation results for the index type are stored under the page's
        /// IndexType key, where the Error getter reads them back.
        /// </summary>
        private void _indexTypeParameter_Validated(IToolParameter parameter, IValidationResult validationResult)
        {
            Validate(ValidatableProperties.IndexType, validationResult);
        }

        /// <summary>
        /// Turns parameter notifications into page notifications. A value change re-evaluates
        /// completeness, and a change to the list of allowed values updates whether the
        /// DISTINCTS_AND_OTHERS choice is available.
        /// </summary>
        private void _indexTypeParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ToolParameter.Value))
            {
                OnPropertyChanged(ViewModelPropertyNames.IsComplete);
                return;
            }
            if (e.PropertyName == EnumValueParameter<GroupingIndexType>.PropertyNames.Values)
            {
                OnPropertyChanged(ViewModelPropertyNames.DistinctsAndOthersOptionEnabled);
                return;
            }
            if (e.PropertyName == EnumValueParameter<GroupingIndexType>.PropertyNames.Value)
                OnPropertyChanged(ViewModelPropertyNames.IndexType);
        }

        private void _indexFieldNameParameter_Validated(IToolParameter parameter, IValidationResult validationResult)
        {
            Validate(ValidatableProperties.IndexFieldName, validationResult);
        }

        /// <summary>
        /// Only value changes matter here, because a blank field name can make the page incomplete.
        /// </summary>
        private void _indexFieldNameParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ToolParameter.Value))
                OnPropertyChanged(ViewModelPropertyNames.IsComplete);
        }

        public EnumAsBooleanControlViewModel<ActionType> RemoveDuplicatesViewModel => _removeDuplicatesValueViewModel;

        public EnumAsBooleanControlViewModel<OutputRecordsOption> OutputRecordsViewModel => _outputRecordsValueViewModel;

        public string IndexTypeDisplayName => _indexTypeParameter.GetDisplayName();

        public bool IndexTypeEnabled => _indexTypeParameter.IsEnabled();

        /// <summary>
        /// The setter skips equal values, so rebinding the same index type raises no validation and
        /// no notification.
        /// </summary>
        public GroupingIndexType IndexType
        {
            get => _indexTypeParameter.GetValue();
            set
            {
                if (_indexTypeParameter.GetValue() != value)
                {
                    Validate(nameof(IndexType));
                    _indexTypeParameter.SetValue(value);
                    OnPropertyChanged(nameof(IndexType));
                }
            }
        }

        /// <summary>
        /// True only while the parameter's allowed values include DISTINCTS_AND_OTHERS. It is
        /// refreshed when the parameter reports that its value list changed.
        /// </summary>
        public bool DistinctsAndOthersOptionEnabled => _indexTypeParameter.Values.Contains(GroupingIndexType.DISTINCTS_AND_OTHERS);

        public string IndexFieldNameDisplayName => _indexFieldNameParameter.GetDisplayName();

        public string IndexFieldNameDescription => _indexFieldNameParameter.GetDescription();

        public string IndexFieldNameTooltip => _indexFieldNameParameter.GetTooltip();

        public bool IndexFieldNameEnabled => _indexFieldNameParameter.IsEnabled();

        public string IndexFieldName
        {
            get => _indexFieldNameParameter.GetValue();
            set
            {
                if (_indexFieldNameParameter.GetValue() != value)
                {
                    Validate(nameof(IndexFieldName));
                    _indexFieldNameParameter.SetValue(value);
                    OnPropertyChanged(nameof(IndexFieldName));
                }
            }
        }

        public ICommand ClearIndexFieldNameCommand => _clearIndexFieldsCommand;

        /// <summary>
        /// Besides the base rules, keeping duplicates needs an index field name. With removal
        /// enabled and set to DO_NOT_REMOVE, a blank name makes the page incomplete. REMOVE, or a
        /// disabled removal parameter, adds no extra requirement.
        /// </summary>
        public override bool Complete
        {
            get
            {
                if (!base.Complete) return false;
                if (_removeDuplicatesParameter.IsEnabled() &&
                    _removeDuplicatesParameter.GetValue() == ActionType.DO_NOT_REMOVE)
                    return !_indexFieldNameParameter.IsBlank();
                return true;
            }
        }

        /// <summary>
        /// Error text depends on the action first. For any action other than DO_NOT_REMOVE, only
        /// the removal control's own error is returned; for example, with REMOVE an invalid index
        /// field name produces no text here. With DO_NOT_REMOVE, the messages of all enabled parts
        /// are joined in order and trimmed, giving an empty string when none apply.
        /// </summary>
        public override string Error
        {
            get
            {
                var action = _removeDuplicatesParameter.GetValue();
                if (action != ActionType.DO_NOT_REMOVE)
                    return _removeDuplicatesValueViewModel.Error;

                var sb = new StringBuilder();
                if (_removeDuplicatesParameter.IsEnabled())
                {
                    var error = _removeDuplicatesValueViewModel.Error;
                    if (!string.IsNullOrWhiteSpace(error))
                        sb.Append(error);
                }
                if (_outputRecordsParameter.IsEnabled())
                {
                    var error = _outputRecordsValueViewModel.Error;
                    if (!string.IsNullOrWhiteSpace(error))
                        sb.Append(error);
                }
                if (_indexTypeParameter.IsEnabled())
                {
                    // The index type and field name have no child control, so their stored
                    // validation messages are read instead.
                    foreach (var message in ValidationMessages.GetMessages(ValidatableProperties.IndexType))
                        sb.Append(message.Message);
                }
                if (_indexFieldNameParameter.IsEnabled())
                {
                    foreach (var message in ValidationMessages.GetMessages(ValidatableProperties.IndexFieldName))
                        sb.Append(message.Message);
                }
                return sb.ToString().Trim();
            }
        }

        /// <summary>
        /// On explicit disposal, the field name handlers are detached and both child controls are
        /// cleaned up. The base Dispose runs on every call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!IsDisposed && disposing)
            {
                _indexFieldNameParameter.PropertyChanged -= _indexFieldNameParameter_PropertyChanged;
                _indexFieldNameParameter.Validated -= _indexFieldNameParameter_Validated;
                var removeDuplicatesViewModel = _removeDuplicatesValueViewModel;
                if (removeDuplicatesViewModel != null)
                    DisposeHelper.CleanUp(removeDuplicatesViewModel);
                var outputRecordsViewModel = _outputRecordsValueViewModel;
                if (outputRecordsViewModel != null)
                    DisposeHelper.CleanUp(outputRecordsViewModel);
            }
            base.Dispose(disposing);
        }
    }
}
