/*
 * Backs the options page of the find-duplicates tool, wrapping four parameters that are also
 * handed to the base page for its own checks. The remove-duplicates and output-records choices are
 * shown through two-value enum view models added as sub pages. The index type and index field name
 * are exposed directly as bindable properties. Handlers on those two parameters turn their
 * property changes into notifications for this page's properties, and file their validation
 * results under the matching property names. Those handlers are read back by Error and removed
 * again in Dispose.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Input;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.FindDuplicates;
using SoldeVik.TelroDor.UI.Common.Commands;
using ArcGIS.Desktop.Framework;
using SoldeVik.TelroDor.UI.ViewModels;
using EnumAsBooleanViewModel = SoldeVik.TelroDor.UI.ViewModels.EnumAsBooleanViewModel<SoldeVik.TelroDor.ActionType>;
using OutputRecordsVM = SoldeVik.TelroDor.UI.ViewModels.EnumAsBooleanViewModel<SoldeVik.TelroDor.OutputRecordsOption>;

namespace SoldeVik.TelroDor.UI.Tools.FindDuplicates;

public sealed class OptionsViewModel : ParameterPageViewModel
{
  public OptionsViewModel(
    EnumValueParameter<ActionType> removeDuplicatesParameter,
    EnumValueParameter<OutputRecordsOption> outputRecordsParameter,
    EnumValueParameter<GroupingIndexType> indexTypeParameter,
    FieldParameter indexFieldNameParameter,
    OutputRecordsOption defaultOutputRecordsValue,
    string defaultIndexFieldName)
    : base(
      removeDuplicatesParameter,
      outputRecordsParameter,
      indexTypeParameter,
      indexFieldNameParameter)
  {
    _title = "TLS_Option";

    _removeDuplicatesParameter = removeDuplicatesParameter;
    _outputRecordsParameter = outputRecordsParameter;
    _indexTypeParameter = indexTypeParameter;
    _indexFieldNameParameter = indexFieldNameParameter;

    // The default is written before the output-records view model is created, so that view model
    // starts from it.
    _outputRecordsParameter.Value = defaultOutputRecordsValue;

    RemoveDuplicatesViewModel = new EnumAsBooleanViewModel(
      _removeDuplicatesParameter,
      ActionType.REMOVE,
      ActionType.DO_NOT_REMOVE);
    AddSubPage(RemoveDuplicatesViewModel);

    OutputRecordsViewModel = new OutputRecordsVM(
      _outputRecordsParameter,
      OutputRecordsOption.DUPLICATES,
      OutputRecordsOption.ALL);
    AddSubPage(OutputRecordsViewModel);

    // Clearing goes through the IndexFieldName setter, so change notifications fire as for any
    // other edit.
    ClearIndexFieldNameCommand
      = new RelayCommand
      ((o) => IndexFieldName = string.Empty);

    // The handlers must be attached before IndexFieldName is assigned below, so validation results
    // from that assignment can reach the page.
    _indexFieldNameParameter.PropertyChanged
      += _indexFieldNameParameter_PropertyChanged;
    _indexFieldNameParameter.Validated += _indexFieldNameParameter_Validated;

    _indexTypeParameter.PropertyChanged += _indexTypeParameter_PropertyChanged;
    _indexTypeParameter.Validated += _indexTypeParameter_Validated;

    // The setter only writes and notifies when the default differs from the parameter's current
    // value.
    IndexFieldName = defaultIndexFieldName;
  }

  #region Bindable properties

  public EnumAsBooleanViewModel RemoveDuplicatesViewModel { get; }

  public OutputRecordsVM OutputRecordsViewModel { get; }

  public string IndexTypeDisplayName => _indexTypeParameter.DisplayName;

  public bool IndexTypeEnabled => _indexTypeParameter.Enabled;

  /// <summary>
  /// Writes reach the parameter only when the value actually changes, wrapped in changing and
  /// changed notifications.
  /// </summary>
  public GroupingIndexType IndexType
  {
    get => _indexTypeParameter.Value;
    set
    {
      if (_indexTypeParameter.Value != value)
      {
        OnPropertyChanging(nameof(IndexType));
        _indexTypeParameter.Value = value;
        OnPropertyChanged(nameof(IndexType));
      }
    }
  }

  /// <summary>
  /// True only while the parameter's allowed values include DISTINCTS_AND_OTHERS; it is re-notified
  /// whenever that list changes.
  /// </summary>
  public bool DistinctsAndOthersOptionEnabled
    => _indexTypeParameter.Values.Contains(GroupingIndexType.DISTINCTS_AND_OTHERS);

  public string IndexFieldNameDisplayName => _indexFieldNameParameter.DisplayName;
  public string IndexFieldNameDescription => _indexFieldNameParameter.Description;
  public string IndexFieldNameTooltip => _indexFieldNameParameter.Tooltip;
  public bool IndexFieldNameEnabled => _indexFieldNameParameter.Enabled;

  public string IndexFieldName
  {
    get => _indexFieldNameParameter!.Value;
    set
    {
      if (_indexFieldNameParameter!.Value != value)
      {
        OnPropertyChanging(nameof(IndexFieldName));
        _indexFieldNameParameter.Value = value;
        OnPropertyChanged(nameof(IndexFieldName));
      }
    }
  }

  public ICommand ClearIndexFieldNameCommand { get; }

  #endregion Bindable properties

  public override bool Complete
  {
    get
    {
      if (!base.Complete)
        return false;

      // Keeping duplicates with the option enabled requires an index field name. When it is
      // disabled or set to remove, the base check alone decides.
      if (_removeDuplicatesParameter.Enabled &&
        _removeDuplicatesParameter.Value == ActionType.DO_NOT_REMOVE)
      {
        return !_indexFieldNameParameter.IsEmpty2;
      }
      return true;
    }
  }

  public override string Error
  {
    get
    {
      // Any value other than DO_NOT_REMOVE reports only the remove-duplicates view model's error.
      // DO_NOT_REMOVE gathers errors from every enabled part.
      switch (_removeDuplicatesParameter.Value)
      {
        default:
          return RemoveDuplicatesViewModel.Error;

        case ActionType.DO_NOT_REMOVE:
          // Messages are appended with no separator between them, and only the outer whitespace is
          // trimmed at the end.
          var sb = new StringBuilder();

          if (_removeDuplicatesParameter.Enabled)
          {
            string error = RemoveDuplicatesViewModel.Error;
            if (!string.IsNullOrEmpty(error))
              sb.Append(error);
          }

          if (_outputRecordsParameter.Enabled)
          {
            string error = OutputRecordsViewModel.Error;
            if (!string.IsNullOrEmpty(error))
              sb.Append(error);
          }

          // These messages are the ones stored by the Validated handlers under the property name.
          if (_indexTypeParameter.Enabled)
            foreach (var message in Messages.GetMessages(nameof(IndexType)))
              sb.Append(message.Message);

          if (_indexFieldNameParameter.Enabled)
            foreach (var message in Messages.GetMessages(nameof(IndexFieldName)))
              sb.Append(message.Message);

          return sb.ToString().Trim();
      }
    }
  }

  protected override void Dispose(bool disposing)
  {
    // Detaches the four handlers added in the constructor so the parameters stop calling into this
    // page. This is skipped once disposed or when not disposing explicitly.
    if (!IsDisposed && disposing)
    {
      _indexFieldNameParameter.PropertyChanged -= _indexFieldNameParameter_PropertyChanged;
      _indexFieldNameParameter.Validated -= _indexFieldNameParameter_Validated;

      _indexTypeParameter.PropertyChanged -= _indexTypeParameter_PropertyChanged;
      _indexTypeParameter.Validated -= _indexTypeParameter_Validated;
    }

    base.Dispose(disposing);
  }
  private readonly EnumValueParameter<ActionType> _removeDuplicatesParameter;
  private readonly EnumValueParameter<OutputRecordsOption> _outputRecordsParameter;

  /// <summary>
  /// Stores the index type validation result under IndexType, where Error looks it up.
  /// </summary>
  private void _indexTypeParameter_Validated(IParameter parameter, IMessageLog validationResult)
    => SetMessages(nameof(IndexType), validationResult, true);

  /// <summary>
  /// Translates parameter property names into this page's property names: Enabled to
  /// IndexTypeEnabled, Values to DistinctsAndOthersOptionEnabled, and Value to IndexType. Other
  /// names are ignored.
  /// </summary>
  private void _indexTypeParameter_PropertyChanged(
    object sender, PropertyChangedEventArgs e)
  {
    if (e.PropertyName == PropertyNames2.Parameter.Enabled)
      OnPropertyChanged(nameof(IndexTypeEnabled));

    else if (e.PropertyName == EnumValueParameter<GroupingIndexType>.ExpressionPropertyNames.Values)
      OnPropertyChanged(nameof(DistinctsAndOthersOptionEnabled));

    else if (e.PropertyName == EnumValueParameter<GroupingIndexType>.ExpressionPropertyNames.Value)
      OnPropertyChanged(nameof(IndexType));
  }

  /// <summary>
  /// Stores the field name validation result under IndexFieldName for Error to read.
  /// </summary>
  private void _indexFieldNameParameter_Validated(IParameter parameter, IMessageLog validationResult)
    => SetMessages(nameof(IndexFieldName), validationResult, true);

  /// <summary>
  /// Only the Enabled change is forwarded, as IndexFieldNameEnabled.
  /// </summary>
  private void _indexFieldNameParameter_PropertyChanged(
    object sender, PropertyChangedEventArgs e)
  {
    if (e.PropertyName == PropertyNames2.Parameter.Enabled)
      OnPropertyChanged(nameof(IndexFieldNameEnabled));
  }

  /// <summary>
  /// These two parameters carry the event handlers attached in the constructor and removed in
  /// Dispose.
  /// </summary>
  private readonly EnumValueParameter<GroupingIndexType> _indexTypeParameter;
  private readonly FieldParameter _indexFieldNameParameter;
}
