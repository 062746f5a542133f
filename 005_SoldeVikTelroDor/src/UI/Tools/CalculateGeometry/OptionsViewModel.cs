/*
 * Builds the options page of the geometry calculation tool from four parameters: two unit
 * selectors, an output spatial reference selector and a measurement type selector, each added as a
 * sub-page. The page watches both unit parameters. When either one's Enabled flag changes, the
 * page raises a notification under the same name and re-validates that parameter if it is enabled.
 * Each validation result is routed into the messages of the matching sub-page. Dispose detaches
 * the four handlers that the constructor attaches.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.CalculateGeometry;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Tools.CalculateGeometry;

public sealed class OptionsViewModel : ParameterPageViewModel
{
  /// <summary>
  /// Name of IParameter.Enabled, taken from the member expression. The handlers use it both to
  /// filter incoming notifications and to re-raise them.
  /// </summary>
  private static readonly string EnabledParameterPropertyName =
    ReflectionNameHelper.GetMemberNameWithArg<IParameter, bool>(p => p.Enabled);

  public OptionsViewModel(
    IMapHolder mapSource,
    EnumValueParameter<Units> unknownSpatialRefUnitsParam,
    SpatialReferenceParameter outputSpatialReferenceParameter,
    EnumValueParameter<Units> outputUnitsParameter,
    EnumValueParameter<MeasurementType> measurementTypeParameter)
    : base(new IParameter[] { unknownSpatialRefUnitsParam, outputSpatialReferenceParameter, outputUnitsParameter, measurementTypeParameter })
  {
    _title = UI.Properties.Resources.XtCalculateGeometryOptionsPage_DisplayName;

    UnknownSpatialRefUnitsParam = unknownSpatialRefUnitsParam;
    OutputSpatialReferenceParameter = outputSpatialReferenceParameter;
    OutputUnitsParameter = outputUnitsParameter;
    MeasurementTypeParameter = measurementTypeParameter;

    UnknownSpatialRefUnitsVM = new DistanceSelectorViewModel(UnknownSpatialRefUnitsParam, x => true);
    AddSubPage(UnknownSpatialRefUnitsVM);
    OutputUnitsVM = new DistanceSelectorViewModel(OutputUnitsParameter, x => true);
    AddSubPage(OutputUnitsVM);
    OutputSpatialReferenceControlVM = new SpatialReferenceSelectorViewModel(OutputSpatialReferenceParameter, mapSource)
    {
      ChangedByStatisticsProperty = StatisticsPropertyType.OutputSpatialReferenceChangedBy
    };
    AddSubPage(OutputSpatialReferenceControlVM);
    MeasurementTypeVM = new EnumSelectorViewModel<MeasurementType>(MeasurementTypeParameter);
    AddSubPage(MeasurementTypeVM);

    // These four subscriptions are undone in Dispose. A handler added here but not removed there
    // keeps this view model reachable from the parameter.
    UnknownSpatialRefUnitsParam.PropertyChanged += UnknownSpatialRefUnitsParam_PropertyChanged;
    UnknownSpatialRefUnitsParam.Validated += UnknownSpatialRefUnitsParam_Validated;
    OutputUnitsParameter.PropertyChanged += OutputUnitsParameter_PropertyChanged;
    OutputUnitsParameter.Validated += OutputUnitsParameter_Validated;
  }

  private void OutputUnitsParameter_Validated(IParameter parameter, IMessageLog validationResult)
  {
    // Validation results for the output units are stored under the OutputUnitsVM name, so they
    // attach to that sub-page.
    SetMessages(nameof(OutputUnitsVM), validationResult, true);
  }

  private void UnknownSpatialRefUnitsParam_Validated(IParameter parameter, IMessageLog validationResult)
  {
    SetMessages(nameof(UnknownSpatialRefUnitsVM), validationResult, true);
  }

  private async void UnknownSpatialRefUnitsParam_PropertyChanged(object sender, PropertyChangedEventArgs e)
  {
    // Every other property change of the parameter is ignored.
    if (e.PropertyName != EnabledParameterPropertyName) return;

    OnPropertyChanged(EnabledParameterPropertyName);
    // Validation follows the notification and is skipped inside
    // ValidateUnknownSpatialRefUnitsValue when the parameter is disabled.
    await ValidateUnknownSpatialRefUnitsValue();
  }

  private async void OutputUnitsParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
  {
    if (e.PropertyName != EnabledParameterPropertyName) return;

    OnPropertyChanged(EnabledParameterPropertyName);
    await ValidateOutputUnitsValue();
  }

  public DistanceSelectorViewModel UnknownSpatialRefUnitsVM { get; }

  private EnumValueParameter<Units> UnknownSpatialRefUnitsParam { get; }

  /// <summary>
  /// Falls back to false, or to default(Units) for the value, when no parameter is present.
  /// </summary>
  public bool UnknownSpatialRefUnitsEnabled => UnknownSpatialRefUnitsParam?.Enabled ?? false;

  public Units UnknownSpatialRefUnitsValue => UnknownSpatialRefUnitsParam?.Value ?? default;

  private SpatialReferenceParameter OutputSpatialReferenceParameter { get; }

  public SpatialReferenceSelectorViewModel OutputSpatialReferenceControlVM { get; }

  public DistanceSelectorViewModel OutputUnitsVM { get; }

  private EnumValueParameter<Units> OutputUnitsParameter { get; }

  public bool OutputUnitsEnabled => OutputUnitsParameter?.Enabled ?? false;

  public Units OutputUnitsValue => OutputUnitsParameter?.Value ?? default;

  private EnumValueParameter<MeasurementType> MeasurementTypeParameter { get; }
  public EnumSelectorViewModel<MeasurementType> MeasurementTypeVM { get; }

  public override bool Complete
  {
    get
    {
      if (!base.Complete) return false;

      // A null parameter counts as not disabled here. The selector's completeness is therefore
      // checked unless the parameter is explicitly disabled.
      if (OutputSpatialReferenceParameter is not { Enabled: false } &&
          OutputSpatialReferenceControlVM is { } outputSrVM && !outputSrVM.Complete) return false;

      // With measurement type disabled, the page is complete at this point. Otherwise the spatial
      // reference selector decides, and a missing selector counts as complete.
      if (MeasurementTypeParameter is { Enabled: false }) return true;

      return OutputSpatialReferenceControlVM?.Complete ?? true;
    }
  }

  /// <summary>
  /// Blank or null parts are dropped before joining. For example, an empty base error plus one
  /// selector error yields just that selector error, with no leading newline.
  /// </summary>
  public override string Error => string.Join(
    Environment.NewLine,
    new[]
    {
      base.Error,
      OutputSpatialReferenceParameter is { Enabled: true }
      ? OutputSpatialReferenceControlVM?.Error
      : null,
      MeasurementTypeParameter is { Enabled: true }
      ? MeasurementTypeVM?.Error
      : null
    }.Where(e => !string.IsNullOrWhiteSpace(e)));

  protected override void Dispose(bool disposing)
  {
    // The IsDisposed guard stops a second Dispose from unsubscribing again. base.Dispose still
    // runs on every call.
    if (!IsDisposed && disposing)
    {
      OutputUnitsParameter.PropertyChanged -= OutputUnitsParameter_PropertyChanged;
      UnknownSpatialRefUnitsParam.PropertyChanged -= UnknownSpatialRefUnitsParam_PropertyChanged;

      UnknownSpatialRefUnitsParam.Validated -= UnknownSpatialRefUnitsParam_Validated;
      OutputUnitsParameter.Validated -= OutputUnitsParameter_Validated;
    }

    base.Dispose(disposing);
  }

  private async Task ValidateUnknownSpatialRefUnitsValue()
  {
    // Returns without validating when the parameter is missing or disabled.
    if (UnknownSpatialRefUnitsParam is not { } unknownSpatialRefUnitsParam) return;
    if (!unknownSpatialRefUnitsParam.Enabled) return;

    await unknownSpatialRefUnitsParam.Validate();
  }

  private async Task ValidateOutputUnitsValue()
  {
    if (OutputUnitsParameter is not { } outputUnitsParameter) return;
    if (!outputUnitsParameter.Enabled) return;

    await outputUnitsParameter.Validate();
  }
}
