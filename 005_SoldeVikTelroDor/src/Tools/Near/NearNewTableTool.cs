/*
 * Runs a near analysis whose results go into a new table. FilterParameters cuts a shared parameter
 * collection down to the eight entries this output mode uses. ValidateParameterInternal checks the
 * output location against both inputs and validates the chosen extra fields against the output
 * workspace. Execute reads the same named parameters, records usage statistics, turns the
 * extended-property choices into ExportOptions, and passes everything to SpatialTableImporter. The
 * tool cannot build its own parameters, so every step depends on a collection that already holds
 * these named entries.
 */
using System;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Tools.Near;

[Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
internal sealed class NearNewTableTool : NearBaseTool
{
    public override IParameterCollection ConstructParameters()
    {
        // Callers must never ask this tool to construct parameters, because it always throws here.
        throw new NotSupportedException();
    }

    public override IParameterCollection FilterParameters(IParameterCollection parameters)
    {
        // The order of these Add calls sets the order of the returned collection, and the entries
        // are the same objects taken from the incoming collection.
        var outputParameters = new NamedItemCollection();
        outputParameters.Add(parameters[NearParameterName._IN_FEATURES]);
        outputParameters.Add(parameters[NearParameterName._OUTPUT_TABLE_PATH]);
        outputParameters.Add(parameters[NearParameterName._CANDIDATE_FEATURES]);
        outputParameters.Add(parameters[NearParameterName._SEARCH_RADIUS]);
        outputParameters.Add(parameters[NearParameterName._METHOD]);
        outputParameters.Add(parameters[NearParameterName._CLOSEST_COUNT]);
        outputParameters.Add(parameters[NearParameterName._DISTANCE_UNIT]);
        outputParameters.Add(parameters[NearParameterName._EXT_PROPERTIES]);
        return outputParameters;
    }

    protected override async Task<IMessageLog> ValidateParameterInternal(
        IMessageLog result, IParameter param)
    {
        // Any parameter not named below passes through with the incoming log unchanged.
        switch (param.Name)
        {
            case NearParameterName._OUTPUT_TABLE_PATH:
            {
                // The output is flagged if it clashes with the input features or with the
                // candidate features. Because of the short-circuit, the candidate check is only
                // awaited when the input check passes.
                if (!await LayerSourceHelpers.AreSourcesCompatibleAsync(Parameters[NearParameterName._IN_FEATURES], param) ||
                    !await LayerSourceHelpers.AreSourcesCompatibleAsync(Parameters[NearParameterName._CANDIDATE_FEATURES], param))
                {
                    result.AddError(Properties.Resources.OutputSameAsInput, ErrorSeverity.High);
                }

                break;
            }
            case NearParameterName._EXT_PROPERTIES:
            {
                // The cast assumes this parameter is an EnumChoiceParameter of NearParameter, and
                // any other type throws InvalidCastException.
                var extendedProperties = (EnumChoiceParameter<NearParameter>) param;
                var extPropsDict = extendedProperties.DisplayNames;
                // With no extra fields chosen, there is nothing to check against the output, so
                // control falls through to return the log unchanged.
                if (extPropsDict != null && extPropsDict.Count != 0)
                {
                    var outputTableParameter =
                        (OutputFileParameter2) Parameters[NearParameterName._OUTPUT_TABLE_PATH];
                    // Field rules come from the output's workspace, so this check is skipped until
                    // an output path is set.
                    if (!outputTableParameter.IsEmpty2)
                    {
                        var fieldTypeProfile = FieldTypeProfile.ForWorkspace(outputTableParameter.TargetPath);
                        if (fieldTypeProfile != null)
                        {
                            // On this path the log built by CreateFieldCollection is returned
                            // instead of result, so messages already in result are not part of the
                            // answer.
                            return ParameterValidator.CreateFieldCollection(extendedProperties, fieldTypeProfile, null,
                                ValidationDatasetType.Table, null);
                        }
                    }
                }

                break;
            }
            default:
                break;
        }

        return result;
    }

    public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null,
        OptionSet options = null, IToolMessages messages = null) 
    {
        var inFeaturesParameter = (SourceItemList) parameters[NearParameterName._IN_FEATURES];
        // The selection state is only queried for a non-empty input. An empty input counts as
        // having no selection.
        var useInputLayerSelection = !inFeaturesParameter.IsEmpty2 && await inFeaturesParameter.HasSelection.GetValueAsync();
        var outputTableParameter = (OutputFileParameter2) parameters[NearParameterName._OUTPUT_TABLE_PATH];
        var candidateFeaturesParameter =
            (SourceItemList) parameters[NearParameterName._CANDIDATE_FEATURES];
        var useCandidateLayersSelection = !candidateFeaturesParameter.IsEmpty2 && await candidateFeaturesParameter.HasSelection.GetValueAsync();
        StatisticsManager.SetValue(Name, StatisticsPropertyType.OutputType,
            NearOutputType.CREATE_NEW_TABLE);
        var method = (EnumValueParameter<NearMethodType>)parameters[NearParameterName._METHOD];
        var distanceUnits = (EnumValueParameter<Units>)parameters[NearParameterName._DISTANCE_UNIT];
        var extendedProperties = (EnumChoiceParameter<NearParameter>)parameters[NearParameterName._EXT_PROPERTIES];
        var extPropsDict = extendedProperties.DisplayNames;
        var closestCount = (IntValueParameter)parameters[NearParameterName._CLOSEST_COUNT];
        // A missing closest count stays null, and it later becomes a null MaxRows instead of a
        // numeric limit.
        var limitClosestCount = closestCount.Value is not null ? (int?)((int)closestCount.Value) : null;
        var searchRadius = (LinearUnitParameter)parameters[NearParameterName._SEARCH_RADIUS];
        var limitSearchRadius = (double)searchRadius.Value;

        // These statistics calls run together in one QueuedTask.Run, on the ArcGIS Pro worker
        // queue, before any import work starts.
        await QueuedTask.Run(() =>
        {
            ParameterStatistics.SetInputDatastoreType(inFeaturesParameter, Name);
            ParameterStatistics.SetInputRowsCount(inFeaturesParameter, Name, useInputLayerSelection);
            ParameterStatistics.SetCandidateDatastoreType(candidateFeaturesParameter, Name);
            ParameterStatistics.SetCandidateRowsCount(candidateFeaturesParameter, Name, useCandidateLayersSelection);
            ParameterStatistics.SetOutputDatastoreType(outputTableParameter, Name);
        });

        // The candidate feature sources are built once and reused, both for the geometry-type
        // statistic and for the processing context below.
        var candidateSources = candidateFeaturesParameter.Entries.Select(d => d.ToFeatureSource()).ToArray();
        var candidateGeometryTypes = await QueuedTask.Run(() =>
            candidateSources.Select(l => l.GetGeometryType()).ToArray());
        // The types are joined with no separator, so two candidates whose types print as A and B
        // are recorded as "AB".
        var candidateTypes = string.Join(string.Empty, candidateGeometryTypes);
        StatisticsManager.SetValue(Name, StatisticsPropertyType.CandidateDataGeometryType, candidateTypes);
        ParameterStatistics.SetEnumValue(method, Name, StatisticsPropertyType.Method);
        ParameterStatistics.SetEnumValue(distanceUnits, Name, StatisticsPropertyType.DistanceUnits);
        ParameterStatistics.SetSelectedParameters(extendedProperties, Name, NearBaseTool.ParametersProperties);
        // A missing closest count is recorded as int.MaxValue, so the statistic always gets a
        // number.
        ParameterStatistics.SetValuePosition(Name, limitClosestCount ?? int.MaxValue, 1, StatisticsPropertyType.FeaturesMaxCount);
        ParameterStatistics.SetValuePosition(Name, limitSearchRadius, 0, StatisticsPropertyType.Radius);
        StatisticsManager.SetValue(Name, StatisticsPropertyType.RadiusUnits, searchRadius.SelectedUnits);

        // Tolerance converts the search radius from its selected unit to meters, so a radius of 2
        // in kilometers becomes 2000. Each Show or Add flag and its field name are looked up in
        // the same extended-property dictionary by NearParameter key. Measurement is geodesic only
        // when the method is GEODESIC and planar for every other value.
        var exportOptions = new ExportOptions
        {
            MaxRows = limitClosestCount,
            Tolerance = GeometryHelpers.ConvertDistance(limitSearchRadius, UnitCatalog.ToUnit(searchRadius.SelectedUnits), ArcGIS.Core.Geometry.LinearUnit.Meters),
            ShowDistance = GetAddParameter(NearParameter.DISTANCE, extPropsDict),
            DistanceFieldName = GetParameterFieldName(NearParameter.DISTANCE, extPropsDict),
            MeasurementType = method.Value == NearMethodType.GEODESIC ? LengthMeasurementType.Geodesic : LengthMeasurementType.Planar,
            DistanceUnits = distanceUnits.Value,
            ShowFid = GetAddParameter(NearParameter.FID, extPropsDict),
            FidFieldName = GetParameterFieldName(NearParameter.FID, extPropsDict),
            ShowDatasetPath = GetAddParameter(NearParameter.DATASET_PATH, extPropsDict),
            DatasetPathFieldName = GetParameterFieldName(NearParameter.DATASET_PATH, extPropsDict),
            AddXField = GetAddParameter(NearParameter.POINT_X, extPropsDict),
            XFieldName = GetParameterFieldName(NearParameter.POINT_X, extPropsDict),
            AddYField = GetAddParameter(NearParameter.POINT_Y, extPropsDict),
            YFieldName = GetParameterFieldName(NearParameter.POINT_Y, extPropsDict),
            AddAngle = GetAddParameter(NearParameter.ANGLE, extPropsDict),
            AngleFieldName = GetParameterFieldName(NearParameter.ANGLE, extPropsDict),
            AddDistanceAlong = GetAddParameter(NearParameter.DISTANCE_ALONG, extPropsDict),
            DistanceAlongFieldName = GetParameterFieldName(NearParameter.DISTANCE_ALONG, extPropsDict),
            AddLineSide = GetAddParameter(NearParameter.LINE_SIDE, extPropsDict),
            LineSideFieldName = GetParameterFieldName(NearParameter.LINE_SIDE, extPropsDict),
            AddInputId = GetAddParameter(NearParameter.INPUT_ID, extPropsDict),
            InputIDFieldName = GetParameterFieldName(NearParameter.INPUT_ID, extPropsDict),
            AddInputX = GetAddParameter(NearParameter.INPUT_X, extPropsDict),
            InputXFieldName = GetParameterFieldName(NearParameter.INPUT_X, extPropsDict),
            AddInputY = GetAddParameter(NearParameter.INPUT_Y, extPropsDict),
            InputYFieldName = GetParameterFieldName(NearParameter.INPUT_Y, extPropsDict)
        };

        // Only the first input entry becomes the input source, while all candidate entries are
        // passed on. The output table is named by DatasetName inside the TargetPath workspace.
        var processingContext = new AlignmentParameters
        {
            InputSource = inFeaturesParameter.FirstEntry.ToFeatureSource(),
            UseInputLayerSelection = useInputLayerSelection,
            CandidateSources = candidateSources,
            UseCandidateLayersSelection = useCandidateLayersSelection,
            OutputWorkspace = outputTableParameter.TargetPath,
            OutputTableName = outputTableParameter.DatasetName,
            Options = exportOptions
        };

        var tool = new SpatialTableImporter(processingContext);
        // The import is awaited with the caller's cancel tracker, which may be null.
        await tool.StartImportAsync(trackCancel);
        // If the importer still reports busy after the await returns, the run is treated as
        // cancelled. The message is only written when a message sink was supplied.
        if (messages != null && tool.IsBusy)
        {
            messages.AddMessage(Properties.Resources.OperationCancelled);
        }
    }
}
