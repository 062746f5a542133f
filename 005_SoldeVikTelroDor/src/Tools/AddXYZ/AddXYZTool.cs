/*
 * Defines a hidden, customizable tool that adds X, Y and/or Z coordinate values of input features
 * into fields, at a chosen point location and, for geographic coordinates, in a chosen angular
 * format. ConstructParameters builds six parameters, ties the dependent ones to their host
 * parameters and attaches update handlers that narrow the offered choices as the input or spatial
 * reference changes. ValidateParameterInternal checks each parameter against the current input,
 * and Execute turns the values into ImportSettings for FieldImportCommand. SaveParametersState and
 * LoadParametersState round-trip the user's choices through the customizable properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;

using AddXyzGeoprocessing = SoldeVik.TelroDor.Internal.FieldImportCommand;
using SpatialReference = ArcGIS.Core.Geometry.SpatialReference;

namespace SoldeVik.TelroDor.Tools.AddXYZ
{
  [Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
  public sealed class AddXYZTool : ToolBase
  {
    /// <summary>
    /// Parameter names act as keys into Parameters and as the cases switched on in
    /// ValidateParameterInternal, so each must match the name passed to its constructor.
    /// </summary>
    private const string InputFeaturesParamName = "in_features";
    private const string FieldsParamName = "fields";
    private const string PointLocationParamName = "point_location";
    private const string OutputSpatialReferenceParamName = "spatial_ref";
    private const string AngularUnitsFormatParamName = "angular_units_format";
    private const string OutputFeaturesParamName = "out_features";

    /// <summary>
    /// Default output field names, shared by the fields parameter descriptions and the
    /// CustomizableProperty defaults of the coordinate config classes.
    /// </summary>
    private const string XDefaultFieldName = "X";
    private const string YDefaultFieldName = "Y";
    private const string ZDefaultFieldName = "Z";

    /// <summary>
    /// Describes statistics settings of <see cref="CoordinateParameter"/> values used by the <see cref="AddXYZTool"/>.
    /// </summary>
    private static readonly Dictionary<CoordinateParameter, StatisticsFieldSettings> ParametersProperties;

    /// <summary>
    /// Point locations available per geometry type.
    /// <para>
    /// Key: a geometry type.
    /// </para>
    /// <para>
    /// Value: point locations available to features having the key geometry type.
    /// </para>
    /// </summary>
    private static readonly Dictionary<GeometryType, PointLocation[]> PointLocations = new()
    {
      [GeometryType.Polygon] = new[] { PointLocation.CENTER, PointLocation.LABEL },
      [GeometryType.Polyline] = new[] { PointLocation.CENTER, PointLocation.START, PointLocation.END },
      [GeometryType.Multipoint] = new[] { PointLocation.CENTER, PointLocation.NEAREST_TO_CENTER },
      [GeometryType.Point] = new[] { PointLocation.CENTER },
    };

    /// <summary>
    /// Saved state of the X field choice, written by SaveParametersState and read back by
    /// LoadParametersState.
    /// </summary>
    [CustomizableProperty(null)]
    public XCoordConfig XCoordField { get; set; }

    [CustomizableProperty(null)]
    public YCoordConfig YCoordField { get; set; }

    [CustomizableProperty(null)]
    public ZCoordConfig ZCoordField { get; set; }

    [CustomizableProperty(typeof(XyConvertMode), 0)]
    public XyConvertMode XYCoordFormat { get; set; }

    [CustomizableProperty(typeof(PointLocation), 1)]
    public PointLocation SourcePointLocation { get; set; }

    public override IParameterCollection ConstructParameters()
    {
      // A single required feature class input; every other parameter except the spatial reference
      // is hosted by it.
      var inputParameter = new SourceItemList(Name, InputFeaturesParamName, new DatasetOptions { DatasetType = XtDatasetType.FeatureClass }, ParameterType.Required, false);

      var spatialReferenceParameter = new SpatialReferenceParameter(Name, OutputSpatialReferenceParamName, ParameterType.Optional);

      var angularParameter = new EnumValueParameter<XyConvertMode>(Name, AngularUnitsFormatParamName, ParameterType.Optional, ParameterDirection.Input, null);
      // The angular format depends on both the input and the output spatial reference, because
      // UpdateAngularParameter reads the effective spatial reference from them.
      angularParameter.AddHostParameter(inputParameter);
      angularParameter.AddHostParameter(spatialReferenceParameter);
      angularParameter.AddUpdateHandler(UpdateAngularParameter);

      var fieldsParameter = new EnumChoiceParameter<CoordinateParameter>(Name, FieldsParamName, ParameterType.Required,
        new Dictionary<CoordinateParameter, ParameterDescription>
        {
          [CoordinateParameter.X] = new ParameterDescription { DefaultFieldName = XDefaultFieldName },
          [CoordinateParameter.Y] = new ParameterDescription { DefaultFieldName = YDefaultFieldName },
          [CoordinateParameter.Z] = new ParameterDescription { DefaultFieldName = ZDefaultFieldName },
        });
      // The fields parameter also depends on the angular format, since UpdateFieldsParameter picks
      // field types from the convert mode.
      fieldsParameter.AddHostParameter(inputParameter);
      fieldsParameter.AddHostParameter(spatialReferenceParameter);
      fieldsParameter.AddHostParameter(angularParameter);
      fieldsParameter.AddUpdateHandler(UpdateFieldsParameter);

      var pointLocationParameter = new EnumValueParameter<PointLocation>(Name, PointLocationParamName, ParameterType.Required, ParameterDirection.Input, null);
      pointLocationParameter.AddHostParameter(inputParameter);
      pointLocationParameter.AddUpdateHandler(UpdatePointLocationParameter);

      // The output is Derived and its name is filled in by UpdateOutput from the input source.
      var outputParameter = new OutputFeatureClassParameter(Name, OutputFeaturesParamName, ParameterType.Derived);
      outputParameter.AddHostParameter(inputParameter);
      outputParameter.AddUpdateHandler(UpdateOutput);

      // Parameters are returned in the order they appear in the tool.
      return new NamedItemCollection { inputParameter, fieldsParameter, pointLocationParameter, spatialReferenceParameter, angularParameter, outputParameter };
    }

    protected override async Task OnInitialize()
    {
      await base.OnInitialize();
    }

    protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
    {
      // Yields once before the synchronous checks run.
      await Task.Yield();

      switch (param.Name)
      {
        case InputFeaturesParamName:
          // An empty input is reported as a high-severity error.
          if (((IDataSourceCollection2)param).IsEmpty2)
            result.AddError(Properties.Resources.InputFeaturesAreInvalid, ErrorSeverity.High);

          break;

        case FieldsParamName:
        {
          var fieldsParameter = (IParameterSet<CoordinateParameter>)param;
          var inputDataSourceParameter = (IDataSourceCollection2)Parameters[InputFeaturesParamName];

          // Field name checks against the input table are handled by ParameterValidator.
          ParameterValidator.ValidateTableFields(result, fieldsParameter, inputDataSourceParameter);
          break;
        }

        case OutputSpatialReferenceParamName:
        {
          var outputSpatialReferenceParameter = (SpatialReferenceParameter)param;
          // No output spatial reference means the input's is used, so there is nothing to compare.
          if (outputSpatialReferenceParameter.IsEmpty2)
            return result;

          var inputDataSourceParameter = (SourceItemList)Parameters[InputFeaturesParamName];
          var inputDataSource = inputDataSourceParameter.FirstEntry;
          if (inputDataSource == null || inputDataSource is FailedDataSource)
            return result;

          var outputSpatialReference = outputSpatialReferenceParameter.SpatialReference?.ToArcGisSpatialReference();

          // The XOR raises an error when exactly one of the input and output references is
          // geographic; a missing reference counts as non-geographic. Example: a geographic input
          // with a projected output gives false ^ true, which is true, so the error is added.
          if (!(inputDataSourceParameter.GetSpatialReference()?.IsGeographic ?? false) ^ !(outputSpatialReference?.IsGeographic ?? false))
            result.AddError(Properties.Resources.SpatialReferenceTypeMismatch, ErrorSeverity.High);

          break;
        }

        case AngularUnitsFormatParamName:
        {
          var angularParameter = (EnumValueParameter<XyConvertMode>)param;
          if (angularParameter.IsEmpty2)
            return result;

          var inputDataSourceParameter = (SourceItemList)Parameters[InputFeaturesParamName];
          var inputDataSource = inputDataSourceParameter.FirstEntry;
          if (inputDataSource == null || inputDataSource is FailedDataSource)
            return result;

          var outputSpatialReferenceParameter = (SpatialReferenceParameter)Parameters[OutputSpatialReferenceParamName];

          // The effective reference is the output one when set, otherwise the input's, matching
          // GetOutputSpatialReference.
          var spatialReference = !outputSpatialReferenceParameter.IsEmpty2
            ? outputSpatialReferenceParameter.SpatialReference?.ToArcGisSpatialReference()
            : inputDataSourceParameter.GetSpatialReference();

          // Angular formats apply to geographic coordinates only.
          if (!(spatialReference?.IsGeographic ?? false) && angularParameter.Value != XyConvertMode.NONE)
            result.AddError(Properties.Resources.AngularFormatRequiresGeographicReference, ErrorSeverity.High);

          break;
        }
      }

      return result;
    }

    public override async Task Execute(IParameterCollection parameters, ICancelTracker tracker = null, OptionSet options = null, IToolMessages messages = null)
    {
      var pInputDataSourceParameter = (SourceItemList)parameters[InputFeaturesParamName];
      var pInputDataSource = pInputDataSourceParameter.FirstEntry;

      // Selection is requested either by the options or by the parameter, but it is kept only if
      // the input actually has a selection.
      var useSelection = (options != null && options.Enabled) || pInputDataSourceParameter.UseSelection;
      if (useSelection)
        useSelection = await pInputDataSourceParameter.HasSelection.GetValueAsync();

      // The statistics calls run inside QueuedTask.Run, ArcGIS Pro's queued worker thread.
      await QueuedTask.Run(() =>
      {
        ParameterStatistics.SetInputDatastoreType(pInputDataSourceParameter, Name);
        ParameterStatistics.SetInputRowsCount(pInputDataSourceParameter, Name, useSelection);
      });

      var pFieldsParameter = (EnumChoiceParameter<CoordinateParameter>)parameters[FieldsParamName];
      // DisplayNames maps each selected coordinate to its output field name; coordinates that were
      // not chosen are absent.
      var coordinateValues = pFieldsParameter.DisplayNames;

      ParameterStatistics.SetSelectedParameters(pFieldsParameter, Name, ParametersProperties);

      var pPointLocation = (EnumValueParameter<PointLocation>)parameters[PointLocationParamName];

      var loadingPoint = pPointLocation.Value;
      ParameterStatistics.SetEnumValue(pPointLocation, Name, StatisticsPropertyType.PointLocation);

      var pAngularParameter = (EnumValueParameter<XyConvertMode>)parameters[AngularUnitsFormatParamName];

      // An empty angular parameter is treated as NONE.
      var mode = pAngularParameter.IsEmpty2 ? XyConvertMode.NONE : pAngularParameter.Value;
      ParameterStatistics.SetEnumValue(pAngularParameter, Name, StatisticsPropertyType.AngularUnitsFormat);

      var pSrParameter = (SpatialReferenceParameter)parameters[OutputSpatialReferenceParamName];

      #region Validate

      // Only a geographic output reference is kept; a projected one becomes null here, so with
      // mode NONE and a projected output no reference is passed on.
      var spatialReference = pSrParameter.SpatialReference?.ToArcGisSpatialReference();
      if (!(spatialReference?.IsGeographic ?? false))
        spatialReference = null;

      // A non-NONE mode needs geographic coordinates: with no geographic output it falls back to
      // the input's GCS, and if that is also unavailable the mode drops to NONE.
      if (mode != XyConvertMode.NONE)
      {
        spatialReference ??= pInputDataSourceParameter.GetSpatialReference()?.Gcs;

        // Angular units are n/a for non-geographic coordinates.
        if (spatialReference == null || !spatialReference.IsGeographic)
          mode = XyConvertMode.NONE;
      }

      #endregion Validate

      // All resolved values travel to the geoprocessor in one settings object.
      var settings = new ImportSettings
      {
        FeatureSource = pInputDataSource.ToFeatureSource(),
        UseSelection = useSelection,
        CoordinateValues = coordinateValues,
        SpatialReference = spatialReference,
        PointLocation = loadingPoint,
        ConvertMode = mode
      };

      var geoprocessor = new AddXyzGeoprocessing(settings);

      // The cancel tracker is passed through, so cancellation is handled by the geoprocessor.
      await geoprocessor.ExecuteAsync(tracker);
    }

    /// <summary>
    /// Copies the current parameter values into the customizable properties so they can be restored
    /// by LoadParametersState.
    /// </summary>
    public override void SaveParametersState()
    {
      base.SaveParametersState();

      var pPtLocationParameter = (EnumValueParameter<PointLocation>)Parameters[PointLocationParamName];
      SourcePointLocation = pPtLocationParameter.Value;

      var pAngularParameter = (EnumValueParameter<XyConvertMode>)Parameters[AngularUnitsFormatParamName];
      XYCoordFormat = pAngularParameter.Value;

      var pFieldsParameter = (EnumChoiceParameter<CoordinateParameter>)Parameters[FieldsParamName];
      var pParameters = pFieldsParameter.DisplayNames;

      // The configs are created on demand so that the assignments below never meet null.
      XCoordField ??= new XCoordConfig();
      YCoordField ??= new YCoordConfig();
      ZCoordField ??= new ZCoordConfig();

      // Add records whether X is among the selected coordinates. FieldName is overwritten only
      // when X is selected, so a deselected coordinate keeps its last saved name.
      var found = pParameters.TryGetValue(CoordinateParameter.X, out var fieldName);
      XCoordField.Add = found;

      if (found)
        XCoordField.FieldName = fieldName;

      found = pParameters.TryGetValue(CoordinateParameter.Y, out fieldName);
      YCoordField.Add = found;

      if (found)
        YCoordField.FieldName = fieldName;

      found = pParameters.TryGetValue(CoordinateParameter.Z, out fieldName);
      ZCoordField.Add = found;
      if (found)
        ZCoordField.FieldName = fieldName;
    }

    /// <summary>
    /// Restores the point location and angular format first, then the field choices, from the
    /// customizable properties.
    /// </summary>
    public override void LoadParametersState()
    {
      base.LoadParametersState();

      ((EnumValueParameter<PointLocation>)Parameters[PointLocationParamName]).Value = SourcePointLocation;

      ((EnumValueParameter<XyConvertMode>)Parameters[AngularUnitsFormatParamName]).Value = XYCoordFormat;

      var pParameterValue = (EnumChoiceParameter<CoordinateParameter>)Parameters[FieldsParamName];
      var pDescriptions = pParameterValue.Descriptions;

      // If any coordinate config is missing, the field defaults and selection are left unchanged,
      // but the two enum values above are already restored.
      if (XCoordField == null || YCoordField == null || ZCoordField == null)
        return;

      var value = new Dictionary<CoordinateParameter, string>
      {
        [CoordinateParameter.X] = XCoordField.FieldName,
        [CoordinateParameter.Y] = YCoordField.FieldName,
        [CoordinateParameter.Z] = ZCoordField.FieldName
      };

      // Each description's default name is updated so the parameter shows the saved names.
      foreach (var pair in value)
      {
        pDescriptions[pair.Key].DefaultFieldName = pair.Value;
      }

      pParameterValue.DefaultFieldNames = value;

      // Selects the coordinates whose Add flag is set. Example: X and Y true with Z false gives
      // the keys X and Y.
      pParameterValue.Keys = (
        from x in new Dictionary<CoordinateParameter, bool>
        {
          [CoordinateParameter.X] = XCoordField.Add,
          [CoordinateParameter.Y] = YCoordField.Add,
          [CoordinateParameter.Z] = ZCoordField.Add
        }
        where x.Value
        select x.Key);
    }

    /// <summary>
    /// Saved choice for one coordinate: Add marks whether its field is produced, and FieldName
    /// holds the output field name, which defaults to the matching default name.
    /// </summary>
    public sealed class XCoordConfig
    {
      [CustomizableProperty(true)]
      public bool Add { get; set; }

      [CustomizableProperty(XDefaultFieldName)]
      public string FieldName { get; set; }
    }

    public sealed class YCoordConfig
    {
      [CustomizableProperty(true)]
      public bool Add { get; set; }

      [CustomizableProperty(YDefaultFieldName)]
      public string FieldName { get; set; }
    }

    public sealed class ZCoordConfig
    {
      [CustomizableProperty(true)]
      public bool Add { get; set; }

      [CustomizableProperty(ZDefaultFieldName)]
      public string FieldName { get; set; }
    }

    #region Tool method overrides

    /// <summary>
    /// Returns the output spatial reference if one is set, otherwise the input's, wrapped in an
    /// already completed task.
    /// </summary>
    private Task<SpatialReference> GetOutputSpatialReference()
    {
      var inputDataSourceParameter = (SourceItemList)Parameters[InputFeaturesParamName];
      var outputSpatialReferenceParameter = (SpatialReferenceParameter)Parameters[OutputSpatialReferenceParamName];

      return outputSpatialReferenceParameter.IsEmpty2
        ? Task.FromResult(inputDataSourceParameter.GetSpatialReference())
        : Task.FromResult(outputSpatialReferenceParameter.SpatialReference?.ToArcGisSpatialReference());
    }

    private async Task UpdateOutput()
    {
      var pInputDataSource = (SourceItemList)Parameters[InputFeaturesParamName];
      var pOutput = (OutputFeatureClassParameter)Parameters[OutputFeaturesParamName];

      var inputDataSource = pInputDataSource.FirstEntry;

      // The output name is the name of the first input entry's source, or null when there is no
      // input.
      var outputName = inputDataSource != null
        ? inputDataSource.ToSource()?.Name
        : null;

      await pOutput.SetAsText(outputName);
    }

    /// <summary>
    /// Sets field types from the effective convert mode and limits which coordinates can be chosen
    /// based on the input geometry.
    /// </summary>
    private async Task UpdateFieldsParameter()
    {
      var sr = await GetOutputSpatialReference();

      var pAngularParameter = (EnumValueParameter<XyConvertMode>)Parameters[AngularUnitsFormatParamName];

      var mode = pAngularParameter.IsEmpty2 ? XyConvertMode.NONE : pAngularParameter.Value;
      // A non-NONE mode is downgraded to NONE when the reference is missing or not geographic, so
      // field types then follow NONE.
      if (mode != XyConvertMode.NONE && !(sr?.IsGeographic ?? false))
        mode = XyConvertMode.NONE;

      var fieldsParameter = (EnumChoiceParameter<CoordinateParameter>)Parameters[FieldsParamName];

      // The field types come from CoordinateFieldTypes.ForConvertMode, and every description is
      // assigned the type for its own coordinate key.
      var fieldTypes = CoordinateFieldTypes.ForConvertMode(mode);

      foreach (var description in fieldsParameter.Descriptions)
      {
        description.Value.FieldType = fieldTypes[description.Key].ToToolsFieldType();
      }

      var inputDataSource = ((IDataSourceCollection2)Parameters[InputFeaturesParamName]).Selected;

      var geometryType = GeometryType.Unknown;
      // hasZ starts as true, so an input that is not an IGeometryDataSource is offered all three
      // coordinates.
      var hasZ = true;

      if (inputDataSource is IGeometryDataSource geometryDataSource)
      {
        geometryType = geometryDataSource.ShapeType;
        hasZ = geometryDataSource.HasZ;
      }

      var parameters = Enum.GetValues<CoordinateParameter>();
      // Z is dropped when the input lacks Z values or is a polygon. Example: a polygon layer gets
      // only X and Y even if it has Z.
      if (!hasZ || geometryType == GeometryType.Polygon)
        parameters = new[] { CoordinateParameter.X, CoordinateParameter.Y };

      fieldsParameter.Values = parameters;
    }

    private Task UpdatePointLocationParameter()
    {
      var geometryType =
        ((IDataSourceCollection2)Parameters[InputFeaturesParamName]).Selected.GetGeometryType();

      // Geometry types missing from PointLocations, such as Unknown, fall back to CENTER only.
      var locations = PointLocations.TryGetValue(geometryType, out var available)
        ? available
        : new[] { PointLocation.CENTER };

      var parameter = (EnumValueParameter<PointLocation>)Parameters[PointLocationParamName];

      // The allowed locations are set together with the current value.
      parameter.SetValues(locations, parameter.Value);

      return Task.CompletedTask;
    }

    private async Task UpdateAngularParameter()
    {
      var sr = await GetOutputSpatialReference();

      // A missing spatial reference counts as geographic here, so every mode stays available until
      // a non-geographic reference is known.
      var isGeographic = sr == null || sr.IsGeographic;

      var modes = isGeographic
        ? Enum.GetValues<XyConvertMode>()
        : new[] { XyConvertMode.NONE };

      var parameter = (EnumValueParameter<XyConvertMode>)Parameters[AngularUnitsFormatParamName];

      // The parameter is disabled for non-geographic references, where NONE is the only mode
      // offered.
      parameter.Enabled = isGeographic;

      parameter.SetValues(modes, parameter.Value);
    }

    #endregion Tool method overrides
  }
}
