/*
 * Defines a tool that splits polyline features into a new polyline feature class. It can split
 * into equal segments, into segments of a given length, or at the features of another layer.
 * ConstructParameters builds ten parameters, and every other method reads them by position, so the
 * collection order must not change: 0 input, 1 output, 2 method, 4 segment length, 5 tolerance, 6
 * segment count, 7 id field, 9 split layer. Update handlers set units and enabled state from the
 * chosen method, and validation checks each parameter against that method. Execute packs the
 * values into SplitPolylineParameters for SplitPolylineTask, while the save and load methods copy
 * the choices to and from the hidden customizable properties.
 */
using System;
using System.Threading.Tasks;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Utilities;

using GeometryType = SoldeVik.TelroDor.Objects.Geometry.GeometryType;

namespace SoldeVik.TelroDor.Tools.SplitPolylines;


/// <summary>
/// Each CustomizableProperty below holds saved tool state, with its default given in the attribute.
/// </summary>
[Customizable(CustomizableAttribute.CustomizationGroup.Components)]
public sealed class SplitPolylinesTool : ToolBase {
    /// <summary>
    /// Saved split method, written by SaveParametersState and put back into parameter 2 by
    /// LoadParametersState; it defaults to equal segments, as parameter 2 does.
    /// </summary>
    [CustomizableProperty(SplitPolylineMethod.INTO_EQUAL_SEGMENTS, IsHidden = true)]
    public SplitPolylineMethod SplitMethod { get; set; }

    /// <summary>
    /// Holds a saved segment length and its unit, with defaults of 10 meters. The tool's
    /// SegmentLength stays null until the first save, and LoadParametersState skips the length
    /// parameter while it is null.
    /// </summary>
    public sealed class SegmentLengthConfig {
        [CustomizableProperty(10d)]
        public double Value { get; set; }

        [CustomizableProperty(Units.Meters)]
        public Units Units { get; set; }
    }

    /// <summary>
    /// Saved segment count; the attribute's minimum of 2 matches validation, which rejects counts
    /// of 1 or less for equal segments.
    /// </summary>
    [CustomizableProperty(10, Min = 2, IsHidden = true)]
    public int SegmentCount { get; set; }

    [CustomizableProperty(null, IsHidden = true)]
    public SegmentLengthConfig SegmentLength { get; set; }

    /// <summary>
    /// Saved id field choice; within this class only SaveParametersState assigns it, creating it on
    /// the first save.
    /// </summary>
    [CustomizableProperty(null, IsHidden = true)]
    public IdField IdField { get; private set; }

    /// <summary>
    /// The returned collection fixes the indexes used everywhere else; split_field ends up at 8 and
    /// the split layer at 9, the reverse of the order in which they are created.
    /// </summary>
    public override IParameterCollection ConstructParameters() {
        // Only polyline feature classes are accepted as input.
        var polylineOptions = new DatasetOptions { DatasetType = XtDatasetType.FeatureClass, GeometryTypes = new[] { GeometryType.Polyline } };

        var inputParameter = new SourceItemList(Name, "in_features", polylineOptions, ParameterType.Required, false);

        var outputParameter = new OutputFeatureClassParameter(Name, "out_feature_class", ParameterType.Required);
        outputParameter.SetGeometryType(GeometryType.Polyline);
        outputParameter.AddHostParameter(inputParameter);
        outputParameter.AddUpdateHandler(UpdateOutputFeatureClass);

        var methodParameter = new EnumValueParameter<SplitPolylineMethod>(Name, "method", ParameterType.Required, ParameterDirection.Input, null) { Value = SplitPolylineMethod.INTO_EQUAL_SEGMENTS };

        var includeRemainderParameter = new BooleanParameter(Name, "include_remainder", ParameterType.Optional);

        var segmentLengthParameter = new LinearUnitParameter(Name, "m_segmentLength", ParameterType.Optional);
        segmentLengthParameter.AddHostParameter(inputParameter);
        segmentLengthParameter.AddHostParameter(methodParameter);
        segmentLengthParameter.AddUpdateHandler(UpdateSegmentLengthUnits);
        // This rule rejects any length of 0 or less whatever the method, while
        // ValidateParameterInternal applies the same check only for the specified-segments method.
        segmentLengthParameter.AddValidationRule(() => Task.FromResult(ValidateSegmentLength(segmentLengthParameter)));

        var toleranceParameter = new LinearUnitParameter(Name, "tolerance", ParameterType.Optional);

        var segmentCountParameter = new IntValueParameter(Name, "m_segmentCount", ParameterType.Optional);

        var idFieldParameter = new FieldParameter(Name, "id_field_name", ParameterType.Optional, ParameterDirection.Input);
        idFieldParameter.AddHostParameter(inputParameter);
        idFieldParameter.AddHostParameter(outputParameter);

        // The split layer may be a feature class of any geometry type; its type later decides
        // whether the tolerance is enabled and checked.
        var splitFeaturesParameter = new SourceItemList(Name, "m_splitDataSource", new DatasetOptions { DatasetType = XtDatasetType.FeatureClass }, ParameterType.Optional, false);

        var splitFieldParameter = new FieldSelector(Name, "split_field", ParameterType.Optional, ParameterDirection.Input);
        splitFieldParameter.AddHostParameter(splitFeaturesParameter);

        toleranceParameter.AddHostParameter(methodParameter);
        toleranceParameter.AddHostParameter(splitFeaturesParameter);
        toleranceParameter.AddUpdateHandler(UpdateToleranceUnits);

        return new NamedItemCollection {
            inputParameter, outputParameter, methodParameter, includeRemainderParameter, segmentLengthParameter,
            toleranceParameter, segmentCountParameter, idFieldParameter, splitFieldParameter, splitFeaturesParameter,
        };
    }

    /// <summary>
    /// Refreshes the output parameter against the current input through the shared layer-source
    /// helper.
    /// </summary>
    private Task UpdateOutputFeatureClass() {
        var input = Parameters[0];
        var output = Parameters[1];

        return LayerSourceHelpers.DispatchAsync(Name, output, input, false, false);
    }

    /// <summary>
    /// Enables the tolerance only for the by-another-layer method with a point split layer. For
    /// example, a polygon split layer, or the equal-segments method, leaves it disabled. Its units
    /// follow the split layer's spatial reference.
    /// </summary>
    private Task UpdateToleranceUnits() {
        var splitDataSource = (SourceItemList)Parameters[9];
        var geometryType = splitDataSource.FirstEntry.ToFeatureSource().GetGeometryType().ToGeometryType();

        var toleranceParameter = (LinearUnitParameter)Parameters[5];
        toleranceParameter.ApplySpatialReference(splitDataSource.GetSpatialReference());
        var methodParameter = (EnumValueParameter<SplitPolylineMethod>)Parameters[2];
        toleranceParameter.IsEnabled = (methodParameter.Value == SplitPolylineMethod.BY_ANOTHER_LAYER && geometryType == GeometryType.Point);
        return Task.CompletedTask;
    }

    /// <summary>
    /// Segment length takes its units from the input's spatial reference and is enabled only for
    /// the specified-segments method.
    /// </summary>
    private Task UpdateSegmentLengthUnits() {
        var spatialReference = ((SourceItemList)Parameters[0]).GetSpatialReference();
        var segmentLengthParameter = (LinearUnitParameter)Parameters[4];
        segmentLengthParameter.ApplySpatialReference(spatialReference);
        segmentLengthParameter.IsEnabled = ((EnumValueParameter<SplitPolylineMethod>)Parameters[2]).Value == SplitPolylineMethod.INTO_SPECIFIED_SEGMENTS;

        return Task.CompletedTask;
    }

    /// <summary>
    /// Returns an empty list for a positive length, otherwise a list with one high-severity error.
    /// </summary>
    private IMessageLog ValidateSegmentLength(IParameter param) {
        var result = new ValidationResultList();

        var value = ((LinearUnitParameter)param).Value;
        if (value <= 0) {
            result.AddError(Properties.Resources.SegmentDistanceTooSmall, ErrorSeverity.High);
        }

        return result;
    }

    /// <summary>
    /// Chooses a branch by the parameter's name, and each check depends on the method currently
    /// chosen in parameter 2. Each branch adds at most one error, and parameters not named here add
    /// nothing. The incoming result is returned, so messages already in it are kept.
    /// </summary>
    protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param) {
        var method = ((EnumValueParameter<SplitPolylineMethod>)Parameters[2]).Value;
        var name = param.Name;

        if (name == Parameters[1].Name) {
            // The output must pass the compatibility check against both the input and the split
            // layer; failing either one reports the same-as-input error.
            if (!await LayerSourceHelpers.AreSourcesCompatibleAsync(Parameters[0], param) || !await LayerSourceHelpers.AreSourcesCompatibleAsync(Parameters[9], param)) {
                result.AddError(Properties.Resources.OutputSameAsInput, ErrorSeverity.High);
            }
        } else if (name == "m_segmentLength") {
            if (method == SplitPolylineMethod.INTO_SPECIFIED_SEGMENTS && ((LinearUnitParameter)param).Value <= 0) {
                result.AddError(Properties.Resources.SegmentDistanceTooSmall, ErrorSeverity.High);
            }
        } else if (name == "m_segmentCount") {
            // Counts of 0 or 1 are rejected, so the smallest accepted count for equal segments is
            // 2.
            if (method == SplitPolylineMethod.INTO_EQUAL_SEGMENTS && ((IntValueParameter)param).Value <= 1) {
                result.AddError(Properties.Resources.SegmentCountTooSmall, ErrorSeverity.High);
            }
        } else if (name == "m_splitDataSource") {
            if (method == SplitPolylineMethod.BY_ANOTHER_LAYER && !await LayerSourceHelpers.AreSourcesCompatibleAsync(Parameters[0], param)) {
                result.AddError(Properties.Resources.SplitLayerSameAsInput, ErrorSeverity.High);
            }
        } else if (name == Parameters[5].Name) {
            // The tolerance is checked only for the by-another-layer method and only when a split
            // source has loaded; a missing or failed source returns without adding an error.
            if (method != SplitPolylineMethod.BY_ANOTHER_LAYER) {
                return result;
            }

            var splitSource = ((SourceItemList)Parameters[9]).FirstEntry;
            if (splitSource == null || splitSource is FailedDataSource) {
                return result;
            }

            var geometryType = splitSource.ToFeatureSource().GetGeometryType().ToGeometryType();
            // Only a negative value is an error, so zero passes; line or polygon split layers are
            // not checked at all.
            if ((geometryType == GeometryType.Point || geometryType == GeometryType.Multipoint) && ((LinearUnitParameter)param).Value < 0) {
                result.AddError(Properties.Resources.ToleranceNegative, ErrorSeverity.High);
            }
        } else if (name == Parameters[7].Name) {
            // The id field is checked against the input and the output through the shared
            // validator.
            ParameterValidator.ValidateOidFields(result, (FieldParameter)param, (IDataSourceCollection2)Parameters[0], (IDatasetSource)Parameters[1], null, true);
        }

        return result;
    }

    public override async Task Execute(
        IParameterCollection parameters,
        ICancelTracker trackCancel = null,
        OptionSet options = null,
        IToolMessages messages = null
    ) {
        var inputDataSource = (SourceItemList)parameters[0];
        var inputSource = inputDataSource.FirstEntry;
        // Selected rows are used only when the options or the parameter ask for it and the input
        // really has a selection.
        var useSelection = (options?.Enabled == true || inputDataSource.UseSelection) && await inputDataSource.HasSelection.GetValueAsync();
        var outputFeatureClass = (OutputFeatureClassParameter)parameters[1];

        // The statistics calls run inside QueuedTask.Run, the ArcGIS Pro worker thread used for
        // data source access.
        await QueuedTask.Run(() => {
            ParameterStatistics.SetInputDatastoreType(inputDataSource, Name);
            ParameterStatistics.SetInputRowsCount(inputDataSource, Name, useSelection);
            ParameterStatistics.SetOutputDatastoreType(outputFeatureClass, Name);
        });

        var method = (EnumValueParameter<SplitPolylineMethod>)parameters[2];

        ParameterStatistics.SetEnumValue(method, Name, StatisticsPropertyType.SplitMethod);

        var outputDataSource = outputFeatureClass.FeatureDatasetName;
        var outputName = outputFeatureClass.DatasetName;
        var outputPath = outputFeatureClass.Workspace;

        var segmentLengthParameter = (LinearUnitParameter)parameters[4];
        var segmentValue = 0.0;
        Unit segmentUnits = null;
        // An empty or non-numeric length leaves 0 and a null unit, and default SelectedUnits also
        // gives a null unit. For example, 25 meters gives segmentValue 25 and the meter Unit from
        // UnitCatalog.
        if (!parameters[4].IsEmpty2 && segmentLengthParameter.Value is double dlen) {
            segmentValue = dlen;
            segmentUnits = segmentLengthParameter.SelectedUnits != default ? UnitCatalog.ToUnit(segmentLengthParameter.SelectedUnits) : null;
        }
        var segmentCountParameter = (IntValueParameter)parameters[6];
        var toleranceParameter = (LinearUnitParameter)parameters[5];
        var toleranceValue = 0.0;
        Unit toleranceUnits = null;
        // The tolerance follows the same pattern: 0 and a null unit unless a number is entered.
        if (!parameters[5].IsEmpty2 && toleranceParameter.Value is double tval) {
            toleranceValue = tval;
            toleranceUnits = toleranceParameter.SelectedUnits != default ? UnitCatalog.ToUnit(toleranceParameter.SelectedUnits) : null;
        }

        var idFieldParameter = (FieldParameter)parameters[7];
        var idField = idFieldParameter.Value;
        // The id field is added only when AddField is checked and a non-blank name is chosen; the
        // name is still passed as SourceIdFieldName when AddField is off.
        var addInputIdField = idFieldParameter.AddField &&
            !string.IsNullOrWhiteSpace(idField);

        StatisticsManager.SetValue(Name, StatisticsPropertyType.AddInputIdField, addInputIdField);

        var inputFeatureSource = inputSource.ToFeatureSource();
        // SegCount becomes 0 when the count parameter is empty.
        var toolParams = new SplitPolylineParameters() {
            FeatureSource = inputFeatureSource,
            UseSelection = useSelection,
            FeatureDatasetName = outputDataSource,
            Name = outputName,
            WorkspacePath = outputPath,
            SplitMethod = method.Value,
            // the worker converts the segment length as Tolerance (into segments) and the search tolerance as Distance (by another layer)
            Tolerance = segmentValue,
            ToleranceUnit = segmentUnits,
            SegCount = !segmentCountParameter.IsEmpty2 ? Convert.ToInt32(segmentCountParameter.Value) : 0,
            Distance = toleranceValue,
            DistanceUnit = toleranceUnits,
            // the worker's cursor applies the search tolerance (split by a point layer) only when one is set
            IncludeRemainder = toleranceValue > 0,
            AddSourceIdField = addInputIdField,
            SourceIdFieldName = idField
        };

        var splitDataSourceParameter = (SourceItemList)parameters[9];
        // The split layer is attached only for the by-another-layer method with a non-empty
        // parameter, and its selection flag travels in IsActive; other methods leave Source2
        // unset.
        if (method.Value == SplitPolylineMethod.BY_ANOTHER_LAYER && !parameters[9].IsEmpty2) {
            var splitSource = splitDataSourceParameter.FirstEntry;
            var splitUseSelection = (options?.Enabled == true || splitDataSourceParameter.UseSelection) && await splitDataSourceParameter.HasSelection.GetValueAsync();
            toolParams.Source2 = splitSource.ToFeatureSource();
            toolParams.IsActive = splitUseSelection;
            await QueuedTask.Run(() => {
                ParameterStatistics.SetSplitDatastoreType(splitDataSourceParameter, Name);
                ParameterStatistics.SetSplitRowsCount(splitDataSourceParameter, Name, splitUseSelection);
            });
        }

        // The task performs the split itself, and trackCancel is passed straight through to it.
        var task = new SplitPolylineTask(toolParams);
        await task.ExecuteAsync(trackCancel);
    }

    /// <summary>
    /// Copies the current parameter values into the customizable properties after the base save; an
    /// empty length or count is stored as 0.
    /// </summary>
    public override void SaveParametersState() {
        base.SaveParametersState();

        var methodParameter = (EnumValueParameter<SplitPolylineMethod>)Parameters[2];
        SplitMethod = methodParameter.Value;

        // Created on the first save so that the value and units have somewhere to go.
        if (SegmentLength == null) {
            SegmentLength = new SegmentLengthConfig();
        }

        var segmentLengthParameter = (LinearUnitParameter)Parameters[4];
        SegmentLength.Value = segmentLengthParameter.Value.GetValueOrDefault();
        SegmentLength.Units = segmentLengthParameter.SelectedUnits;

        var segmentCountParameter = (IntValueParameter)Parameters[6];
        SegmentCount = segmentCountParameter.Value.HasValue ? Convert.ToInt32(segmentCountParameter.Value.Value) : 0;

        if (IdField == null) {
            IdField = new IdField();
        }

        var idFieldParameter = (FieldParameter)Parameters[7];
        IdField.Add = idFieldParameter.AddField;
        IdField.FieldName = idFieldParameter.Value;
    }

    /// <summary>
    /// Writes the saved values back after the base load. SegmentCount is assigned unconditionally,
    /// so a stored 0 comes back as 0, while the length and id field are restored only when their
    /// saved objects exist.
    /// </summary>
    public override void LoadParametersState() {
        base.LoadParametersState();

        var methodParameter = (EnumValueParameter<SplitPolylineMethod>)Parameters[2];
        var method = SplitMethod;
        methodParameter.Value = method;

        if (SegmentLength != null) {
            var segmentLengthParameter = (LinearUnitParameter)Parameters[4];
            segmentLengthParameter.Value = SegmentLength.Value;
            segmentLengthParameter.SelectedUnits = SegmentLength.Units;
        }

        var segmentCountParameter = (IntValueParameter)Parameters[6];
        segmentCountParameter.Value = SegmentCount;

        if (IdField != null) {
            var idFieldParameter = (FieldParameter)Parameters[7];
            idFieldParameter.AddField = IdField.Add;
            idFieldParameter.Value = IdField.FieldName;
        }
    }
}
