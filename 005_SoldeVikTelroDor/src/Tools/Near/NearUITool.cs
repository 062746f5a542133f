/*
 * Presents the Near operation as one configurable panel and defers validation and execution to one
 * of three shared singleton tools, chosen by the selected output type. ConstructParameters builds
 * the parameter set and gives each dependent parameter its host parameters and an update handler.
 * Those handlers narrow the measurement methods, units and extra output fields, and toggle
 * visibility and enabled state from the current inputs. SaveParametersState copies panel values
 * into the customizable config properties, and LoadParametersState pushes them back into the
 * panel. The load path reads every config object, so those objects must already exist.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Utilities;
using AG = ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Tools.Near;

using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.History;

[Customizable(
  CustomizableAttribute.CustomizationGroup.Components,
  IsHidden = true)]
public sealed class NearUITool :
  ToolBase
{
  /// <summary>
  /// A null Value means no search radius; SaveParametersState then stores Units.Unknown alongside
  /// it.
  /// </summary>
  public sealed class SearchRadiusConfig
  {
    [CustomizableProperty(null)]
    public double? Value { get; set; }

    [CustomizableProperty(null)]
    public Units Units { get; set; }
  }

  /// <summary>
  /// Each config class pairs an Add flag, meaning the field is output, with the output field name;
  /// the attribute arguments appear to supply the defaults.
  /// </summary>
  public sealed class DistanceConfig
  {
    [CustomizableProperty(true)]
    public bool Add { get; set; }

    [CustomizableProperty("NearDist")]
    public string FieldName { get; set; }
  }

  public sealed class FidConfig
  {
    [CustomizableProperty(true)]
    public bool Add { get; set; }

    [CustomizableProperty("NearID")]
    public string FieldName { get; set; }
  }

  public sealed class InputIdConfig
  {
    [CustomizableProperty(true)]
    public bool Add { get; set; }

    [CustomizableProperty("InputID")]
    public string FieldName { get; set; }
  }

  public sealed class DatasetPathConfig
  {
    [CustomizableProperty(true)]
    public bool Add { get; set; }

    [CustomizableProperty("NearFCPath")]
    public string FieldName { get; set; }
  }

  /// <summary>
  /// Both the X and Y parts are refreshed on save only when POINT_X is among the selected fields,
  /// so a selected POINT_Y alone leaves this object untouched.
  /// </summary>
  public sealed class NearestPointConfig
  {
    [CustomizableProperty(true)]
    public bool AddX { get; set; }

    [CustomizableProperty("NearX")]
    public string XFieldName { get; set; }

    [CustomizableProperty(true)]
    public bool AddY { get; set; }

    [CustomizableProperty("NearY")]
    public string YFieldName { get; set; }
  }

  /// <summary>
  /// As with the nearest point, both input coordinates are refreshed on save only when INPUT_X is
  /// selected.
  /// </summary>
  public sealed class InputPointConfig
  {
    [CustomizableProperty(true)]
    public bool AddInputX { get; set; }

    [CustomizableProperty("InputX")]
    public string InputXFieldName { get; set; }

    [CustomizableProperty(true)]
    public bool AddInputY { get; set; }

    [CustomizableProperty("InputY")]
    public string InputYFieldName { get; set; }
  }

  public sealed class AngleConfig
  {
    [CustomizableProperty(true)]
    public bool Add { get; set; }

    [CustomizableProperty("NearAngle")]
    public string FieldName { get; set; }
  }

  /// <summary>
  /// Both the distance-along and line-side parts are refreshed on save only when DISTANCE_ALONG is
  /// selected.
  /// </summary>
  public sealed class DistanceAlongLineConfig
  {
    [CustomizableProperty(true)]
    public bool AddDistanceAlong { get; set; }

    [CustomizableProperty("DistAlong")]
    public string DistanceAlongFieldName { get; set; }

    [CustomizableProperty(true)]
    public bool AddLineSide { get; set; }

    [CustomizableProperty("LineSide")]
    public string LineSideFieldName { get; set; }
  }

  public static readonly Dictionary<NearParameter, string> ParametersDefaultFieldNames = new();

  /// <summary>
  /// Maps extra fields to their output field types; DISTANCE has no entry here, so a lookup for it
  /// must tolerate a missing key.
  /// </summary>
  public static readonly Dictionary<NearParameter, FieldType> ParametersFieldTypes = new()
  {
    [NearParameter.FID] = FieldType.Integer,
    [NearParameter.INPUT_ID] = FieldType.Integer,
    [NearParameter.DATASET_PATH] = FieldType.String,
    [NearParameter.POINT_X] = FieldType.Double,
    [NearParameter.POINT_Y] = FieldType.Double,
    [NearParameter.INPUT_X] = FieldType.Double,
    [NearParameter.INPUT_Y] = FieldType.Double,
    [NearParameter.ANGLE] = FieldType.Double,
    [NearParameter.DISTANCE_ALONG] = FieldType.Double,
    [NearParameter.LINE_SIDE] = FieldType.SmallInteger,
  };

  /// <summary>
  /// Saved as 0 when the panel box is empty, and LoadParametersState turns 0 back into an empty
  /// box.
  /// </summary>
  [CustomizableProperty(1)]
  public int? NearFeaturesCount { get; set; }

  [CustomizableProperty(null)]
  public SearchRadiusConfig SearchRadius { get; set; }

  [CustomizableProperty(null)]
  public DistanceConfig Distance { get; set; }

  [CustomizableProperty(null)]
  public FidConfig Fid { get; set; }

  [CustomizableProperty(null)]
  public InputIdConfig InputId { get; set; }

  [CustomizableProperty(null)]
  public DatasetPathConfig DatasetPath { get; set; }

  [CustomizableProperty(null)]
  public NearestPointConfig NearestPoint { get; set; }

  [CustomizableProperty(null)]
  public InputPointConfig InputPoint { get; set; }

  [CustomizableProperty(null)]
  public AngleConfig Angle { get; set; }

  [CustomizableProperty(null)]
  public DistanceAlongLineConfig DistanceAlongLine { get; set; }

  /// <summary>
  /// Shared singleton instances; GetRealTool returns them directly, so any state they hold is
  /// shared with every other user of the singleton.
  /// </summary>
  private readonly NearUpdateTool _nearUpdateTool = XtSingleton<NearUpdateTool>.Instance;
  private readonly NearSpiderDiagramTool _nearSpiderDiagramTool = XtSingleton<NearSpiderDiagramTool>.Instance;
  private readonly NearNewTableTool _nearNewTableTool = XtSingleton<NearNewTableTool>.Instance;

  /// <summary>
  /// Passed to LayerSourceHelpers.DispatchAsync as the tool name for the output dataset and table
  /// parameters.
  /// </summary>
  public const string ToolNameToGenerateDefaultPath = "Near";

  /// <summary>
  /// Unit list returned by GetUnitsSet when no input spatial reference is available.
  /// </summary>
  protected static readonly Units[] AllUnits =
  [
    Units.Meters,
    Units.Centimeters,
    Units.Decimeters,
    Units.Kilometers,
    Units.Millimeters,
    Units.FeetUS,
    Units.Degree,
    Units.Grad,
    Units.Miles,
    Units.NauticalMiles,
    Units.Radian,
  ];

  /// <summary>
  /// Full list of optional output fields; it builds the field-choice descriptions and is the
  /// starting set that UpdateParametersParameter filters.
  /// </summary>
  public static readonly NearParameter[] AllAdditionalFields =
  [
    NearParameter.DISTANCE,
    NearParameter.FID,
    NearParameter.INPUT_ID,
    NearParameter.DATASET_PATH,
    NearParameter.POINT_X,
    NearParameter.POINT_Y,
    NearParameter.INPUT_X,
    NearParameter.INPUT_Y,
    NearParameter.ANGLE,
    NearParameter.LINE_SIDE,
    NearParameter.DISTANCE_ALONG,
  ];

  /// <summary>
  /// Removed from the offered fields when feature sources are present but none of them is a
  /// polyline.
  /// </summary>
  public static readonly NearParameter[] LineAdditionalFields =
  [
    NearParameter.ANGLE,
    NearParameter.LINE_SIDE,
    NearParameter.DISTANCE_ALONG,
  ];
  
  /// <summary>
  /// Removed from the offered fields when the output type is ADD.
  /// </summary>
  public static readonly NearParameter[] NewDatasetAdditionalFields =
  [
    NearParameter.DISTANCE,
    NearParameter.FID,
    NearParameter.INPUT_ID,
    NearParameter.DATASET_PATH,
  ];

  /// <summary>
  /// Builds the panel parameters. Each dependent parameter lists the parameters it depends on as
  /// hosts and names the handler that recomputes it from them, so a new dependency needs both a
  /// host and logic in the handler.
  /// </summary>
  public override IParameterCollection ConstructParameters()
  {
    var featureClassOptions = new DatasetOptions { DatasetType = XtDatasetType.FeatureClass };

    var inputParameter = new SourceItemList(Name, NearParameterName._IN_FEATURES, featureClassOptions, ParameterType.Required, false);
    var nearParameter = new SourceItemList(Name, NearParameterName._CANDIDATE_FEATURES, featureClassOptions, ParameterType.Required, true);

    // Output type starts as ADD, which hides the count parameter and strips
    // NewDatasetAdditionalFields until the user picks another output.
    var outputTypeParameter = new EnumValueParameter<NearOutputType>(Name, NearParameterName.OUTPUT_TYPE, ParameterType.Required, ParameterDirection.Input, null) { Value = NearOutputType.ADD };

    var methodParameter = new EnumValueParameter<NearMethodType>(Name, NearParameterName._METHOD, ParameterType.Required, ParameterDirection.Input, null);
    methodParameter.AddHostParameter(inputParameter);
    methodParameter.AddHostParameter(nearParameter);
    methodParameter.AddUpdateHandler(UpdateMethodParameter);

    var searchRadiusParameter = new LinearUnitParameter(Name, NearParameterName._SEARCH_RADIUS, ParameterType.Optional);
    searchRadiusParameter.AddHostParameter(inputParameter);
    searchRadiusParameter.AddHostParameter(methodParameter);
    searchRadiusParameter.AddUpdateHandler(UpdateSearchRadiusParameter);

    var unitsParameter = new EnumValueParameter<Units>(Name, NearParameterName._DISTANCE_UNIT, ParameterType.Optional, ParameterDirection.Input, null);
    unitsParameter.AddHostParameter(inputParameter);
    unitsParameter.AddHostParameter(methodParameter);
    unitsParameter.AddUpdateHandler(UpdateUnitsParameter);

    var countParameter = new IntValueParameter(Name, NearParameterName._CLOSEST_COUNT, ParameterType.Optional);
    countParameter.AddHostParameter(outputTypeParameter);
    countParameter.AddUpdateHandler(UpdateNearestFeaturesCountParameter);

    // Only DISTANCE receives a default field name from NearBaseTool; the others start null until
    // LoadParametersState writes names into the descriptions.
    var fieldsParameter = new EnumChoiceParameter<NearParameter>(Name, NearParameterName._EXT_PROPERTIES, ParameterType.Optional,
      AllAdditionalFields.ToDictionary(p => p, p => new ParameterDescription
      {
        DefaultFieldName = p == NearParameter.DISTANCE ? NearBaseTool.NearDistanceDefaultFieldName : null,
      }));
    fieldsParameter.AddHostParameter(inputParameter);
    fieldsParameter.AddHostParameter(nearParameter);
    fieldsParameter.AddHostParameter(outputTypeParameter);
    fieldsParameter.AddUpdateHandler(UpdateParametersParameter);

    var outputFeatureClassParameter = new OutputFeatureClassParameter(Name, NearParameterName._OUTPUT_FEATURE_CLASS, ParameterType.Optional);
    outputFeatureClassParameter.AddHostParameter(inputParameter);
    outputFeatureClassParameter.AddHostParameter(outputTypeParameter);
    outputFeatureClassParameter.AddUpdateHandler(UpdateOutputFeatureClass);

    var outputTableParameter = new OutputFileParameter2(Name, NearParameterName._OUTPUT_TABLE_PATH, ParameterType.Optional);
    outputTableParameter.AddHostParameter(inputParameter);
    outputTableParameter.AddHostParameter(outputTypeParameter);
    outputTableParameter.AddUpdateHandler(UpdateOutputTable);

    return new NamedItemCollection
    {
      inputParameter, nearParameter, outputTypeParameter, methodParameter, searchRadiusParameter, unitsParameter, countParameter,
      fieldsParameter, outputFeatureClassParameter, outputTableParameter,
    };
  }

  /// <summary>
  /// Maps the selected output type to the singleton that does the work; an enum value outside the
  /// three handled cases throws ArgumentOutOfRangeException.
  /// </summary>
  public override IToolDefinition GetRealTool(IParameterCollection parameters)
  {
    switch (((EnumValueParameter<NearOutputType>)parameters[StringResourceDecoder.Decrypt("", 59092)]).Value)
    {
      case NearOutputType.ADD:
        return _nearUpdateTool;
      case NearOutputType.CREATE_SPIDER_DIAGRAM:
        return _nearSpiderDiagramTool;
      case NearOutputType.CREATE_NEW_TABLE:
        return _nearNewTableTool;
      default:
        throw new ArgumentOutOfRangeException(nameof(parameters));
    }
  }

  /// <summary>
  /// Validation is delegated to the tool chosen for the current output type, so changing the output
  /// type changes the rules applied; that tool must be a NearBaseTool or the cast throws.
  /// </summary>
  protected override Task<IMessageLog> ValidateParameterInternal(
    IMessageLog result, IParameter param)
  {
    return ((NearBaseTool)GetRealTool(Parameters))
      .ValidateParameter(result, param);
  }

  /// <summary>
  /// Running this panel directly is not supported; callers run the tool returned by GetRealTool.
  /// </summary>
  public override Task Execute(
    IParameterCollection parameters,
    ICancelTracker trackCancel = null,
    OptionSet options = null,
    IToolMessages messages = null) => throw new NotSupportedException();

  /// <summary>
  /// Copies panel values into the customizable config properties. A config object is created only
  /// when its field is selected, so objects for unselected fields keep whatever they held before.
  /// </summary>
  public override void SaveParametersState()
  {
    // The count is read as double? and cast to int?, so a fractional value is truncated (2.7
    // becomes 2) and an empty box is stored as 0.
    double? nearFeaturesCountInPanel =
      ((IntValueParameter)Parameters[StringResourceDecoder.Decrypt("", 58475)]).Value;
    int? nearFeaturesCount = (int?)nearFeaturesCountInPanel;
    NearFeaturesCount = nearFeaturesCount.GetValueOrDefault();

    if (SearchRadius == null)
      SearchRadius = new SearchRadiusConfig();

    LinearUnitParameter searchRadiusParameter =
      (LinearUnitParameter)Parameters[StringResourceDecoder.Decrypt("", 61814)];
    // With no radius value the units are stored as Unknown rather than the panel's selected units.
    if (!searchRadiusParameter.Value.HasValue)
    {
      SearchRadius.Value = null;
      SearchRadius.Units = Units.Unknown;
    }
    else
    {
      SearchRadius.Value = searchRadiusParameter.Value;
      SearchRadius.Units = searchRadiusParameter.SelectedUnits;
    }

    EnumChoiceParameter<NearParameter> nearsParam =
      (EnumChoiceParameter<NearParameter>)Parameters[StringResourceDecoder.Decrypt("", 58297)];
    List<NearParameter> selectedParameters = nearsParam.Values.ToList();
    // DisplayNames holds the output names per field; the Add flags below come from whether a name
    // exists for the key, not from the selection alone.
    IReadOnlyDictionary<NearParameter, string> fieldNames = nearsParam.DisplayNames;

    if (selectedParameters.Contains(NearParameter.DISTANCE))
    {
      if (Distance == null)
        Distance = new DistanceConfig();
      // A field that is selected but has no display name gets Add = false while its previous
      // FieldName stays unchanged.
      Distance.Add = fieldNames.TryGetValue(NearParameter.DISTANCE, out string distanceFieldOutputName);

      if (Distance.Add)
        Distance.FieldName = distanceFieldOutputName;
    }

    if (selectedParameters.Contains(NearParameter.FID))
    {
      if (Fid == null)
        Fid = new FidConfig();
      Fid.Add = fieldNames.TryGetValue(NearParameter.FID, out string fidFieldOutputName);

      if (Fid.Add)
        Fid.FieldName = fidFieldOutputName;
    }

    if (selectedParameters.Contains(NearParameter.INPUT_ID))
    {
      if (InputId == null)
        InputId = new InputIdConfig();
      InputId.Add = fieldNames.TryGetValue(NearParameter.INPUT_ID, out string inputIdFieldOutputName);

      if (InputId.Add)
        InputId.FieldName = inputIdFieldOutputName;
    }

    if (selectedParameters.Contains(NearParameter.DATASET_PATH))
    {
      if (DatasetPath == null)
        DatasetPath = new DatasetPathConfig();
      DatasetPath.Add = fieldNames.TryGetValue(NearParameter.DATASET_PATH, out string datasetPathFieldOutputName);

      if (DatasetPath.Add)
        DatasetPath.FieldName = datasetPathFieldOutputName;
    }

    if (selectedParameters.Contains(NearParameter.POINT_X))
    {
      if (NearestPoint == null)
        NearestPoint = new NearestPointConfig();
      NearestPoint.AddX = fieldNames.TryGetValue(NearParameter.POINT_X, out string pointXFieldOutputName);

      if (NearestPoint.AddX)
        NearestPoint.XFieldName = pointXFieldOutputName;

      // The Y name is looked up inside the POINT_X branch, so it is saved only when X is also
      // selected.
      NearestPoint.AddY = fieldNames.TryGetValue(NearParameter.POINT_Y, out string pointYFieldOutputName);

      if (NearestPoint.AddY)
        NearestPoint.YFieldName = pointYFieldOutputName;
    }

    if (selectedParameters.Contains(NearParameter.INPUT_X))
    {
      if (InputPoint == null)
        InputPoint = new InputPointConfig();
      InputPoint.AddInputX = fieldNames.TryGetValue(NearParameter.INPUT_X, out string inputXFieldOutputName);

      if (InputPoint.AddInputX)
        InputPoint.InputXFieldName = inputXFieldOutputName;

      // The input Y name is looked up inside the INPUT_X branch, so it is saved only when input X
      // is also selected.
      InputPoint.AddInputY = fieldNames.TryGetValue(NearParameter.INPUT_Y, out string inputYFieldOutputName);

      if (InputPoint.AddInputY)
        InputPoint.InputYFieldName = inputYFieldOutputName;
    }

    if (selectedParameters.Contains(NearParameter.ANGLE))
    {
      if (Angle == null)
        Angle = new AngleConfig();
      Angle.Add = fieldNames.TryGetValue(NearParameter.ANGLE, out string angleFieldOutputName);

      if (Angle.Add)
        Angle.FieldName = angleFieldOutputName;
    }

    // The remaining steps deal only with the line-based fields, so the method ends here when
    // DISTANCE_ALONG is not selected, which also leaves the line-side settings unsaved.
    if (!selectedParameters.Contains(NearParameter.DISTANCE_ALONG))
      return;

    if (DistanceAlongLine == null)
      DistanceAlongLine = new DistanceAlongLineConfig();
    DistanceAlongLine.AddDistanceAlong =
      fieldNames.TryGetValue(NearParameter.DISTANCE_ALONG, out string distAlongFieldOutputName);

    if (DistanceAlongLine.AddDistanceAlong)
      DistanceAlongLine.DistanceAlongFieldName = distAlongFieldOutputName;

    DistanceAlongLine.AddLineSide =
      fieldNames.TryGetValue(NearParameter.LINE_SIDE, out string lineSideFieldOutputName);

    // Without a line-side display name the stored line-side field name is kept as it was.
    if (!DistanceAlongLine.AddLineSide) return;

    DistanceAlongLine.LineSideFieldName = lineSideFieldOutputName;
  }

  /// <summary>
  /// Restores panel values from the config properties. Every config object is dereferenced below,
  /// so each must be non-null or this throws NullReferenceException.
  /// </summary>
  public override void LoadParametersState()
  {
    // A stored 0 is shown as an empty box: NearFeaturesCount = 0 gives null, 3 gives 3, and a null
    // count leaves the panel value alone.
    if (NearFeaturesCount.HasValue)
    {
      ((IntValueParameter)Parameters[StringResourceDecoder.Decrypt("", 59466)]).Value =
        NearFeaturesCount != 0
          ? NearFeaturesCount
          : null;
    }

    if (SearchRadius != null)
    {
      LinearUnitParameter searchRadiusParameter =
        (LinearUnitParameter)Parameters[StringResourceDecoder.Decrypt("", 63656)];
      // Units are applied before the value, so the value is set against the restored units.
      searchRadiusParameter.SelectedUnits = SearchRadius.Units;
      searchRadiusParameter.Value = SearchRadius.Value;
    }

    EnumChoiceParameter<NearParameter> parms2 =
      (EnumChoiceParameter<NearParameter>)Parameters[StringResourceDecoder.Decrypt("", 63677)];
    IDictionary<NearParameter, ParameterDescription> descriptions = parms2.Descriptions;

    // The keys are the eleven entries of AllAdditionalFields, which built the descriptions in
    // ConstructParameters, so the descriptions indexer below finds each key.
    Dictionary<NearParameter, string> dictionary = new()
    {
      [NearParameter.DISTANCE] = Distance.FieldName,
      [NearParameter.FID] = Fid.FieldName,
      [NearParameter.INPUT_ID] = InputId.FieldName,
      [NearParameter.DATASET_PATH] = DatasetPath.FieldName,
      [NearParameter.POINT_X] = NearestPoint.XFieldName,
      [NearParameter.POINT_Y] = NearestPoint.YFieldName,
      [NearParameter.INPUT_X] = InputPoint.InputXFieldName,
      [NearParameter.INPUT_Y] = InputPoint.InputYFieldName,
      [NearParameter.ANGLE] = Angle.FieldName,
      [NearParameter.DISTANCE_ALONG] = DistanceAlongLine.DistanceAlongFieldName,
      [NearParameter.LINE_SIDE] = DistanceAlongLine.LineSideFieldName,
    };

    // Writing DefaultFieldName into each description makes the saved names the defaults as well as
    // the current display names.
    foreach (var pair in dictionary)
      descriptions[pair.Key].DefaultFieldName = pair.Value;

    parms2.DisplayNames = dictionary;

    Dictionary<NearParameter, bool> addedByParameter = new()
    {
      [NearParameter.DISTANCE] = Distance.Add,
      [NearParameter.FID] = Fid.Add,
      [NearParameter.INPUT_ID] = InputId.Add,
      [NearParameter.DATASET_PATH] = DatasetPath.Add,
      [NearParameter.POINT_X] = NearestPoint.AddX,
      [NearParameter.POINT_Y] = NearestPoint.AddY,
      [NearParameter.INPUT_X] = InputPoint.AddInputX,
      [NearParameter.INPUT_Y] = InputPoint.AddInputY,
      [NearParameter.ANGLE] = Angle.Add,
      [NearParameter.DISTANCE_ALONG] = DistanceAlongLine.AddDistanceAlong,
      [NearParameter.LINE_SIDE] = DistanceAlongLine.AddLineSide,
    };

    // Only fields whose Add flag is true become selected; the query is handed over unevaluated, so
    // it reads the dictionary when the parameter enumerates it.
    parms2.Values = addedByParameter
      .Where(p => p.Value)
      .Select(p => p.Key);
  }

  /// <summary>
  /// The first output parameter looked up is passed to DispatchAsync as the target and the second
  /// as the parameter it is tied to; only the target's Enabled state changes here. It is enabled
  /// only for a spider-diagram output, and DispatchAsync then runs with both false flags.
  /// </summary>
  protected Task UpdateOutputFeatureClass()
  {
    IParameter outputFeatureClassParameter =
      Parameters[StringResourceDecoder.Decrypt("", 59199)];
    IParameter featureClassOut =
      Parameters[StringResourceDecoder.Decrypt("", 60366)];
    EnumValueParameter<NearOutputType> nearOut =
      (EnumValueParameter<NearOutputType>)Parameters[StringResourceDecoder.Decrypt("", 62204)];

    featureClassOut.Enabled = nearOut.Value == NearOutputType.CREATE_SPIDER_DIAGRAM;

    return LayerSourceHelpers.DispatchAsync(
      ToolNameToGenerateDefaultPath,
      featureClassOut,
      outputFeatureClassParameter,
      false,
      false);
  }

  /// <summary>
  /// Mirrors UpdateOutputFeatureClass for the table output, which is enabled only when the output
  /// type is CREATE_NEW_TABLE.
  /// </summary>
  private Task UpdateOutputTable()
  {
    IParameter outputTableParameter =
      Parameters[StringResourceDecoder.Decrypt("", 59059)];
    IParameter tableOut =
      Parameters[StringResourceDecoder.Decrypt("", 60863)];
    EnumValueParameter<NearOutputType> nearOut =
      (EnumValueParameter<NearOutputType>)Parameters[StringResourceDecoder.Decrypt("", 58129)];

    tableOut.Enabled = nearOut.Value == NearOutputType.CREATE_NEW_TABLE;

    return LayerSourceHelpers.DispatchAsync(
      ToolNameToGenerateDefaultPath,
      tableOut,
      outputTableParameter,
      false,
      false);
  }

  /// <summary>
  /// Rebuilds the distance-unit choices from the input spatial reference and method, keeps the
  /// current unit if still allowed, and shows the parameter only when the spatial reference is
  /// known.
  /// </summary>
  protected Task UpdateUnitsParameter()
  {
    EnumValueParameter<Units> dkdUnits =
      (EnumValueParameter<Units>)Parameters[StringResourceDecoder.Decrypt("", 60737)];
    EnumValueParameter<NearMethodType> paramMethodType =
      (EnumValueParameter<NearMethodType>)Parameters[StringResourceDecoder.Decrypt("", 62263)];

    AG.SpatialReference sr =
      ((SourceItemList)Parameters[StringResourceDecoder.Decrypt("", 59857)]).GetSpatialReference();
    NearMethodType value = paramMethodType.Value;
    Units unitsInPanel = dkdUnits.Value;
    Units[] unitsSet = GetUnitsSet(sr, value);

    dkdUnits.SetValues(unitsSet, Units.Unknown);
    // A unit no longer allowed falls back to Meters if offered, otherwise to Degree, even when
    // Degree is not in the new set.
    if (!unitsSet.Contains(unitsInPanel))
      dkdUnits.Value =
        unitsSet.Contains(Units.Meters)
          ? Units.Meters
          : Units.Degree;

    // A null reference counts as not known here, so the units parameter is hidden both for a
    // missing and for an unknown spatial reference.
    bool hasKnownSpatialReference =
      sr != null && !sr.IsUnknown;

    // IsVisible is assigned only when it actually changes.
    if (hasKnownSpatialReference == dkdUnits.IsVisible)
      return Task.CompletedTask;
    
    dkdUnits.IsVisible = hasKnownSpatialReference;
    return Task.CompletedTask;
  }

  /// <summary>
  /// Offers only PLANAR when the input or any near source has an unknown spatial reference,
  /// otherwise GEODESIC and PLANAR. A null input reference does not count as unknown.
  /// </summary>
  protected async Task UpdateMethodParameter()
  {
    EnumValueParameter<NearMethodType> methodParameterClone =
      (EnumValueParameter<NearMethodType>)Parameters[StringResourceDecoder.Decrypt("", 58446)];
    SourceItemList inputFeaturesParameterClone =
      (SourceItemList)Parameters[StringResourceDecoder.Decrypt("", 62018)];
    SourceItemList nearFeaturesParameterClone =
      (SourceItemList)Parameters[StringResourceDecoder.Decrypt("", 59939)];
    AG.SpatialReference inputSpatialReference = inputFeaturesParameterClone.GetSpatialReference();
    bool hasUnknownSpatialReference =
      inputSpatialReference != null && inputSpatialReference.IsUnknown;

    // The break stops the scan once an unknown reference is found, including when the input's
    // reference was already unknown.
    foreach (IDataSource source in nearFeaturesParameterClone.Entries)
    {
      if (hasUnknownSpatialReference)
        break;

      // FeatureSource2 is tested before the general geometry-source case, and sources of neither
      // kind are ignored.
      if (source is FeatureSource2 featureSource)
      {
        ISpatialReference spatialReference =
          featureSource.SpatialReference;
        if (spatialReference.IsUnknown)
          hasUnknownSpatialReference = true;
      }
      else if (source is IGeometryDataSource geometrySource &&
               geometrySource.SpatialReference.IsUnknown)
      {
        hasUnknownSpatialReference = true;
      }
    }

    NearMethodType[] nearMethodTypes =
      hasUnknownSpatialReference
        ? [NearMethodType.PLANAR]
        : [NearMethodType.GEODESIC, NearMethodType.PLANAR];

    // The current method is passed with the new list, so the chosen method can be kept when it is
    // still offered.
    methodParameterClone.SetValues(
      nearMethodTypes,
      methodParameterClone.Value);
  }

  /// <summary>
  /// Recomputes which extra fields are offered from the near sources and the output type.
  /// </summary>
  protected Task UpdateParametersParameter()
  {
    EnumChoiceParameter<NearParameter> parametersParameter =
      (EnumChoiceParameter<NearParameter>)Parameters[StringResourceDecoder.Decrypt("", 61299)];

    IEnumerable<NearParameter> allAdditionalNearParameters =
      AllAdditionalFields;
    // Only feature sources count, and only those exposing IGeometryDataSource can show a polyline
    // shape type.
    IDataSource[] array =
      ((SourceItemList)Parameters[StringResourceDecoder.Decrypt("", 63543)]).Entries
      .Where(x => x is FeatureSource2 || x is FeatureClassDataSource)
      .ToArray();
    // With no feature sources the line fields stay offered; they are removed only when sources
    // exist and none is a polyline.
    if (array.Length != 0)
    {
      IDataSource[] entries = array;

      if (!entries.Any(ds => ds is IGeometryDataSource geometrySource && geometrySource.ShapeType == GeometryType.Polyline))
      {
        allAdditionalNearParameters =
          allAdditionalNearParameters.Except(LineAdditionalFields);
      }
    }

    // Example: two polygon sources with ADD output drop the 3 line fields and then the 4
    // new-dataset fields, leaving POINT_X, POINT_Y, INPUT_X and INPUT_Y.
    if (((EnumValueParameter<NearOutputType>)Parameters[StringResourceDecoder.Decrypt("", 59351)]).Value ==
        NearOutputType.ADD)
    {
      allAdditionalNearParameters =
        allAdditionalNearParameters.Except(NewDatasetAdditionalFields);
    }

    parametersParameter.Values = allAdditionalNearParameters;

    return Task.CompletedTask;
  }

  /// <summary>
  /// The near-feature count is shown only for output types other than ADD.
  /// </summary>
  protected Task UpdateNearestFeaturesCountParameter()
  {
    EnumValueParameter<NearOutputType> outputType =
      (EnumValueParameter<NearOutputType>)Parameters[StringResourceDecoder.Decrypt("", 57740)];

    ((IntValueParameter)Parameters[StringResourceDecoder.Decrypt("", 61269)]).IsVisible =
      outputType.Value != NearOutputType.ADD;

    return Task.CompletedTask;
  }

  /// <summary>
  /// Limits the search-radius units to those GetUnitsSet allows and keeps the selected unit when it
  /// is still in that set.
  /// </summary>
  protected Task UpdateSearchRadiusParameter()
  {
    LinearUnitParameter searRadParam =
      (LinearUnitParameter)Parameters[StringResourceDecoder.Decrypt("", 62251)];

    EnumValueParameter<NearMethodType> methodParameter =
      (EnumValueParameter<NearMethodType>)Parameters[StringResourceDecoder.Decrypt("", 57775)];

    AG.SpatialReference sr =
      ((SourceItemList)Parameters[StringResourceDecoder.Decrypt("", 62286)]).GetSpatialReference();
    NearMethodType valueMethod = methodParameter.Value;
    Units unitsValue = searRadParam.SelectedUnits;
    Units[] unitsSet = GetUnitsSet(sr, valueMethod);

    searRadParam.AvailableUnits = unitsSet;

    if (unitsSet.Contains(unitsValue))
      return Task.CompletedTask;

    // Fallback order is Meters, then Degree, then Unknown when neither is offered.
    if (unitsSet.Contains(Units.Meters))
      searRadParam.SelectedUnits = Units.Meters;
    else if (unitsSet.Contains(Units.Degree))
      searRadParam.SelectedUnits = Units.Degree;
    else
      searRadParam.SelectedUnits = Units.Unknown;
    return Task.CompletedTask;
  }

  /// <summary>
  /// Returns true when the selected field source already has an editable string field named like
  /// the dataset-path output field (case-insensitive) that is shorter than the longest source
  /// identifier. Example: a field of length 50 and a longest identifier of 80 characters gives
  /// true.
  /// </summary>
  public async Task<bool> IsConfirmationNeeded()
  {
    if (((IDataSourceCollection2)Parameters[StringResourceDecoder.Decrypt("", 62681)]).Selected
        is not IFieldSource fieldSource)
      return false;

    ((IParameterSet<NearParameter>)Parameters[StringResourceDecoder.Decrypt("", 62906)]).Lookup
      .TryGetValue(NearParameter.DATASET_PATH, out string datasetPathFieldName);
    // No dataset-path field name means nothing will be written to such a field, so no confirmation
    // is needed.
    if (string.IsNullOrEmpty(datasetPathFieldName))
      return false;

    IReadOnlyList<IDataSource> parameterEntries =
      ((IDataSourceCollection2)Parameters[StringResourceDecoder.Decrypt("", 61867)]).Sources;
    if (parameterEntries.Count == 0)
      return false;
    List<string> dataStores = new(parameterEntries.Count);
    // The empty-string seed keeps Max from seeing an empty sequence when every identifier is null
    // or empty; the result is then 0 and the method returns false.
    dataStores.Add(string.Empty);
    foreach (IDataSource entry in parameterEntries)
    {
      string path = entry.Identifier;
      if (!string.IsNullOrEmpty(path))
        dataStores.Add(path);
    }

    int num = dataStores.Max(path => path.Length);
    if (num == 0)
      return false;

    IFieldDefinition field = fieldSource.Fields.FirstOrDefault(x =>
      x.IsEditable &&
      string.Compare(x.Name, datasetPathFieldName, StringComparison.OrdinalIgnoreCase) == 0);
    // A missing field, or a field that is not a string, leaves nothing to compare lengths against.
    if (field == null || field.FieldType != FieldType.String)
      return false;

    return field.Length < num;
  }

  /// <summary>
  /// Picks the units allowed for a spatial reference and method. Null gives this class's AllUnits,
  /// geographic gives linear units, and projected gives linear units for GEODESIC or projected
  /// units for PLANAR. Any other case, such as an unknown reference, gives UnitCatalog.AllUnits.
  /// </summary>
  private static Units[] GetUnitsSet(
    AG.SpatialReference inputSpatialReference,
    NearMethodType measurementMethod)
  {
    if (inputSpatialReference == null)
      return AllUnits;
    if (inputSpatialReference.IsGeographic)
      return UnitCatalog.LinearUnits.ToArray();
    if (inputSpatialReference.IsProjected && measurementMethod == NearMethodType.GEODESIC)
      return UnitCatalog.LinearUnits.ToArray();
    if (inputSpatialReference.IsProjected && measurementMethod == NearMethodType.PLANAR)
      return UnitCatalog.ProjectedUnits.ToArray();
    return UnitCatalog.AllUnits.ToArray();
  }
}
