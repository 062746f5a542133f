/*
 * Runs the Near analysis in spider-diagram mode: it narrows the shared Near parameter set to the
 * inputs this mode uses, validates the output location and chosen extra fields, and on Execute
 * turns the parameter values into an ExportOptions inside a SpiderDiagramSettings handed to
 * SpiderDiagramBuilder. Execute first reads every parameter, then records usage statistics, some
 * inside QueuedTask.Run, and only afterwards builds the options. Each extra field gets a flag and
 * a field name from GetAddParameter and GetParameterFieldName, matched against the selected
 * display names. Builder warnings surface as a single skipped-features message.
 */
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Tools.Statistics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Tools.Parameters;
using ArcGIS.Desktop.Framework.Threading.Tasks;

namespace SoldeVik.TelroDor.Tools.Near;

[Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
internal sealed class NearSpiderDiagramTool : NearBaseTool
{
    /// <summary>
    /// The tool never builds its own parameters; a caller supplies a collection and narrows it with
    /// FilterParameters, since this override throws NotSupportedException.
    /// </summary>
    public override IParameterCollection ConstructParameters() => throw new NotSupportedException();

    public override IParameterCollection FilterParameters(IParameterCollection parameters)
    {
        // Keeps the eight parameters the spider diagram uses, in this order; every other parameter
        // in the incoming collection is dropped.
        NamedItemCollection newParameters = [];
        newParameters.Add(parameters[NearParameterName._IN_FEATURES]);
        newParameters.Add(parameters[NearParameterName._OUTPUT_FEATURE_CLASS]);

        newParameters.Add(parameters[NearParameterName._CANDIDATE_FEATURES]);
        newParameters.Add(parameters[NearParameterName._SEARCH_RADIUS]);
        newParameters.Add(parameters[NearParameterName._DISTANCE_UNIT]);

        newParameters.Add(parameters[NearParameterName._CLOSEST_COUNT]);

        newParameters.Add(parameters[NearParameterName._EXT_PROPERTIES]);
        newParameters.Add(parameters[NearParameterName._METHOD]);
        return newParameters;
    }

    /// <summary>
    /// Only the output feature class and the extra-fields choice get extra checks; any other
    /// parameter returns the incoming log unchanged.
    /// </summary>
    protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
    {
        switch (param.Name)
        {
            case NearParameterName._OUTPUT_FEATURE_CLASS:
                // The output must be source-compatible with both the input and the candidate
                // features; a mismatch with either adds one high-severity error.
                if (!await LayerSourceHelpers.AreSourcesCompatibleAsync(Parameters[NearParameterName._IN_FEATURES], param)
                    || !await LayerSourceHelpers.AreSourcesCompatibleAsync(Parameters[NearParameterName._CANDIDATE_FEATURES], param))
                    result.AddError(Properties.Resources.InvalidOutputFeatureClass, ErrorSeverity.High);
                break;

            case NearParameterName._EXT_PROPERTIES:
                var nearFieldsParam = (EnumChoiceParameter<NearParameter>)param;
                var selectedFields = nearFieldsParam.DisplayNames;
                // With no selected fields, no output location yet, or no field-type profile for
                // its workspace, there is nothing to check and the existing log is kept.
                if (selectedFields == null || selectedFields.Count == 0) break;
                var outputParam = (OutputFeatureClassParameter)Parameters[NearParameterName._OUTPUT_FEATURE_CLASS];
                if (outputParam.IsEmpty2) break;
                var fieldTypeProfile = FieldTypeProfile.ForWorkspace(outputParam.Location);
                if (fieldTypeProfile == null) break;
                // Returns the log built by CreateFieldCollection for a feature class in the output
                // workspace's profile instead of result, so messages already in result are not
                // part of what this path returns.
                return ParameterValidator.CreateFieldCollection<NearParameter>(nearFieldsParam, fieldTypeProfile, null, ValidationDatasetType.FeatureClass, null);
        }

        return result;
    }

    public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
    {
        var inFeaturesParameter = (SourceItemList)parameters[NearParameterName._IN_FEATURES];
        // A null input parameter counts as no selection; otherwise the parameter's HasSelection
        // value decides whether only selected features are used.
        var useInputLayerSelection = inFeaturesParameter != null && await inFeaturesParameter.HasSelection.GetValueAsync();
        var outputFeatureClassParameter = (OutputFeatureClassParameter)parameters[NearParameterName._OUTPUT_FEATURE_CLASS];
        var candidateFeaturesParameter = (SourceItemList)parameters[NearParameterName._CANDIDATE_FEATURES];
        var useCandidateLayersSelection = candidateFeaturesParameter != null && await candidateFeaturesParameter.HasSelection.GetValueAsync();
        StatisticsManager.SetValue(Name, StatisticsPropertyType.OutputType, NearOutputType.CREATE_SPIDER_DIAGRAM);
        var methodType = (EnumValueParameter<NearMethodType>)parameters[NearParameterName._METHOD];
        var distanceUnits = (EnumValueParameter<Units>)parameters[NearParameterName._DISTANCE_UNIT];
        // searchRadiusParam holds the extra-fields choice, and nearUnits its selected display
        // names, which drive every Add/FieldName pair in the export options.
        var searchRadiusParam = (EnumChoiceParameter<NearParameter>)parameters[NearParameterName._EXT_PROPERTIES];
        var nearUnits = searchRadiusParam.DisplayNames;
        var numberNearParam = (IntValueParameter)parameters[NearParameterName._CLOSEST_COUNT];
        // An empty closest count stays null, so MaxRows is null and the FeaturesMaxCount statistic
        // records int.MaxValue instead.
        int? nearLimit = (int?)numberNearParam.Value;
        var searchRadiusValueParam = (LinearUnitParameter)parameters[NearParameterName._SEARCH_RADIUS];
        // Value.Value is read with no null check, so a radius must be set before Execute runs.
        double searchRadius = searchRadiusValueParam.Value.Value;

        // The datastore-type and row-count statistics for input, candidate and output run inside
        // QueuedTask.Run, the ArcGIS Pro worker thread.
        await QueuedTask.Run(() =>
        {
            ParameterStatistics.SetInputDatastoreType(inFeaturesParameter, Name);
            ParameterStatistics.SetInputRowsCount(inFeaturesParameter, Name, useInputLayerSelection);
            ParameterStatistics.SetCandidateDatastoreType(candidateFeaturesParameter, Name);
            ParameterStatistics.SetCandidateRowsCount(candidateFeaturesParameter, Name, useCandidateLayersSelection);
            ParameterStatistics.SetOutputDatastoreType(outputFeatureClassParameter, Name);
        });

        // One feature source per candidate entry; the same array feeds the geometry-type statistic
        // and becomes CandidateSources in the settings.
        var candidateSources = candidateFeaturesParameter.Entries.Select(d => d.ToFeatureSource()).ToArray();
        var candidateGeometries = await QueuedTask.Run(() => candidateSources.Select(l => l.GetGeometryType()).ToArray());
        // Geometry types are joined with no separator, so a point and a polyline source record
        // their two type names run together.
        StatisticsManager.SetValue(Name, StatisticsPropertyType.CandidateDataGeometryType, string.Join(string.Empty, candidateGeometries));
        ParameterStatistics.SetEnumValue(methodType, Name, StatisticsPropertyType.Method);
        ParameterStatistics.SetEnumValue(distanceUnits, Name, StatisticsPropertyType.DistanceUnits);
        ParameterStatistics.SetSelectedParameters(searchRadiusParam, Name, ParametersProperties);
        ParameterStatistics.SetValuePosition(Name, nearLimit.GetValueOrDefault(int.MaxValue), 1d, StatisticsPropertyType.FeaturesMaxCount);
        ParameterStatistics.SetValuePosition(Name, searchRadius, 0d, StatisticsPropertyType.Radius);
        StatisticsManager.SetValue(Name, StatisticsPropertyType.RadiusUnits, searchRadiusValueParam.SelectedUnits);
        // Tolerance is the search radius passed through ConvertDistance from its selected units to
        // meters; a GEODESIC method selects geodesic measurement and any other value planar.
        var exportOptions = new ExportOptions
        {
            MaxRows = nearLimit,
            Tolerance = GeometryHelpers.ConvertDistance(searchRadius, UnitCatalog.ToUnit(searchRadiusValueParam.SelectedUnits), ArcGIS.Core.Geometry.LinearUnit.Meters),
            ShowDistance = GetAddParameter(NearParameter.DISTANCE, nearUnits),
            DistanceFieldName = GetParameterFieldName(NearParameter.DISTANCE, nearUnits),
            MeasurementType = methodType.Value == NearMethodType.GEODESIC ? LengthMeasurementType.Geodesic : LengthMeasurementType.Planar,
            DistanceUnits = distanceUnits.Value,
            ShowFid = GetAddParameter(NearParameter.FID, nearUnits),
            FidFieldName = GetParameterFieldName(NearParameter.FID, nearUnits),
            ShowDatasetPath = GetAddParameter(NearParameter.DATASET_PATH, nearUnits),
            DatasetPathFieldName = GetParameterFieldName(NearParameter.DATASET_PATH, nearUnits),
            AddXField = GetAddParameter(NearParameter.POINT_X, nearUnits),
            XFieldName = GetParameterFieldName(NearParameter.POINT_X, nearUnits),
            AddYField = GetAddParameter(NearParameter.POINT_Y, nearUnits),
            YFieldName = GetParameterFieldName(NearParameter.POINT_Y, nearUnits),
            AddAngle = GetAddParameter(NearParameter.ANGLE, nearUnits),
            AngleFieldName = GetParameterFieldName(NearParameter.ANGLE, nearUnits),
            AddDistanceAlong = GetAddParameter(NearParameter.DISTANCE_ALONG, nearUnits),
            DistanceAlongFieldName = GetParameterFieldName(NearParameter.DISTANCE_ALONG, nearUnits),
            AddLineSide = GetAddParameter(NearParameter.LINE_SIDE, nearUnits),
            LineSideFieldName = GetParameterFieldName(NearParameter.LINE_SIDE, nearUnits),
            AddInputId = GetAddParameter(NearParameter.INPUT_ID, nearUnits),
            InputIDFieldName = GetParameterFieldName(NearParameter.INPUT_ID, nearUnits),
            AddInputX = GetAddParameter(NearParameter.INPUT_X, nearUnits),
            InputXFieldName = GetParameterFieldName(NearParameter.INPUT_X, nearUnits),
            AddInputY = GetAddParameter(NearParameter.INPUT_Y, nearUnits),
            InputYFieldName = GetParameterFieldName(NearParameter.INPUT_Y, nearUnits)
        };
        // Only the first input entry becomes the main source, while all candidate entries are
        // kept; Overwrite is fixed to false.
        var toolSettings = new SpiderDiagramSettings()
        {
            MainSource = inFeaturesParameter.FirstEntry.ToFeatureSource(),
            UseOnlySelectedMainSource = useInputLayerSelection,
            CandidateSources = candidateSources,
            UseOnlySelectedCandidateSources = useCandidateLayersSelection,
            OutputWorkspace = outputFeatureClassParameter.Workspace,
            OutputName = outputFeatureClassParameter.DatasetName,
            OutputWorkspacePath = outputFeatureClassParameter.Location,
            Overwrite = false,
            Options = exportOptions
        };

        var builder = new SpiderDiagramBuilder(toolSettings);
        await builder.ExecuteAsync(trackCancel);
        // Builder warnings become one generic skipped-features message, and only when a message
        // sink was passed in; with null messages they go unreported.
        if (messages != null && builder.HasWarnings)
            messages.AddMessage(Properties.Resources.SkippedFeaturesMessage);
    }
}
