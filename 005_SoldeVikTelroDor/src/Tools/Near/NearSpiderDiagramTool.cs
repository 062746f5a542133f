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
    public override IParameterCollection ConstructParameters() => throw new NotSupportedException();

    public override IParameterCollection FilterParameters(IParameterCollection parameters)
    {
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

    protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
    {
        switch (param.Name)
        {
            case NearParameterName._OUTPUT_FEATURE_CLASS:
                if (!await Parameters[NearParameterName._IN_FEATURES].IsDifferentFromAsync(param)
                    || !await Parameters[NearParameterName._CANDIDATE_FEATURES].IsDifferentFromAsync(param))
                    result.AddError(InvalidOutputFeatureClass, ErrorSeverity.High);
                break;

            case NearParameterName._EXT_PROPERTIES:
                var nearFieldsParam = (EnumChoiceParameter<NearParameter>)param;
                var selectedFields = nearFieldsParam.DisplayNames;
                if (selectedFields == null || selectedFields.Count == 0) break;
                var outputParam = (OutputFeatureClassParameter)Parameters[NearParameterName._OUTPUT_FEATURE_CLASS];
                if (outputParam.IsEmpty2) break;
                var fieldTypeProfile = outputParam.GetWorkspaceKind().GetFieldTypeProfile();
                if (fieldTypeProfile == null) break;
                return ParameterValidator.CreateFieldCollection<NearParameter>(nearFieldsParam, fieldTypeProfile, null, ValidationDatasetType.FeatureClass, null);
        }

        return result;
    }

    public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
    {
        var inFeaturesParameter = (SourceItemList)parameters[NearParameterName._IN_FEATURES];
        var useInputLayerSelection = inFeaturesParameter != null && await inFeaturesParameter.IsSelectionActiveAsync();
        var outputFeatureClassParameter = (OutputFeatureClassParameter)parameters[NearParameterName._OUTPUT_FEATURE_CLASS];
        var candidateFeaturesParameter = (SourceItemList)parameters[NearParameterName._CANDIDATE_FEATURES];
        var useCandidateLayersSelection = candidateFeaturesParameter != null && await candidateFeaturesParameter.IsSelectionActiveAsync();
        ParameterStatistics.SetValue(StatisticsGroupsType.GENERAL, StatisticsPropertyType.OutputType, NearOutputType.CREATE_SPIDER_DIAGRAM);
        var methodType = (EnumValueParameter<NearMethodType>)parameters[NearParameterName._METHOD];
        var distanceUnits = (EnumValueParameter<Units>)parameters[NearParameterName._DISTANCE_UNIT];
        var searchRadiusParam = (EnumChoiceParameter<NearParameter>)parameters[NearParameterName._EXT_PROPERTIES];
        var nearUnits = searchRadiusParam.DisplayNames;
        var numberNearParam = (IntValueParameter)parameters[NearParameterName._CLOSEST_COUNT];
        int? nearLimit = (int?)numberNearParam.Value;
        var searchRadiusValueParam = (LinearUnitParameter)parameters[NearParameterName._SEARCH_RADIUS];
        double searchRadius = searchRadiusValueParam.Value.Value;

        await QueuedTask.Run(() =>
        {
            inFeaturesParameter.Prepare(Constants.TOOL_NEAR_SPIDER_DIAGRAM);
            inFeaturesParameter.PrepareSelection(Constants.TOOL_NEAR_SPIDER_DIAGRAM, useInputLayerSelection);
            candidateFeaturesParameter.Prepare(Constants.TOOL_NEAR_SPIDER_DIAGRAM);
            candidateFeaturesParameter.PrepareSelection(Constants.TOOL_NEAR_SPIDER_DIAGRAM, useCandidateLayersSelection);
            outputFeatureClassParameter.Prepare(Constants.TOOL_NEAR_SPIDER_DIAGRAM);
        });

        var candidateSources = candidateFeaturesParameter.Values.Select(d => d.GetDataSource()).ToArray();
        var candidateGeometries = await QueuedTask.Run(() => candidateSources.Select(l => l.GetDefinition().GetGeometryType()).ToArray());
        ParameterStatistics.SetValue(StatisticsGroupsType.GENERAL, StatisticsPropertyType.CandidateDataGeometryType, string.Join(string.Empty, candidateGeometries));
        ParameterStatistics.SetEnumValue(methodType, StatisticsGroupsType.GENERAL, StatisticsPropertyType.Method);
        ParameterStatistics.SetEnumValue(distanceUnits, StatisticsGroupsType.GENERAL, StatisticsPropertyType.DistanceUnits);
        ParameterStatistics.SetSelectedParameters(searchRadiusParam, StatisticsGroupsType.GENERAL, ParametersProperties);
        ParameterStatistics.SetDoubleValue(StatisticsGroupsType.GENERAL, nearLimit.GetValueOrDefault(int.MaxValue), 1d, StatisticsPropertyType.FeaturesMaxCount);
        ParameterStatistics.SetDoubleValue(StatisticsGroupsType.GENERAL, searchRadius, 0d, StatisticsPropertyType.Radius);
        ParameterStatistics.SetValue(StatisticsGroupsType.GENERAL, StatisticsPropertyType.RadiusUnits, searchRadiusValueParam.SelectedUnits);
        var exportOptions = new ExportOptions
        {
            UseOnlySelectedMainSource = useInputLayerSelection,
            UseOnlySelectedCandidateSources = useCandidateLayersSelection,
            NearLimit = nearLimit,
            SearchRadius = searchRadiusValueParam.SearchRadius,
            SearchRadiusUnits = searchRadiusValueParam.SelectedUnits,
            NearLocations = NearParameter.DISTANCE.IsSelected(nearUnits),
            NearLocationsDisplayName = NearParameter.DISTANCE.GetDisplayName(nearUnits),
            LengthType = methodType.Value == NearMethodType.GEODESIC ? LengthMeasurementType.GEODESIC : LengthMeasurementType.PLANAR,
            LinearUnits = distanceUnits.Value,
            NearIDs = NearParameter.FID.IsSelected(nearUnits),
            NearIDsDisplayName = NearParameter.FID.GetDisplayName(nearUnits),
            NearDatasetPaths = NearParameter.DATASET_PATH.IsSelected(nearUnits),
            NearDatasetPathsDisplayName = NearParameter.DATASET_PATH.GetDisplayName(nearUnits),
            NearPointXs = NearParameter.POINT_X.IsSelected(nearUnits),
            NearPointXsDisplayName = NearParameter.POINT_X.GetDisplayName(nearUnits),
            NearPointYs = NearParameter.POINT_Y.IsSelected(nearUnits),
            NearPointYsDisplayName = NearParameter.POINT_Y.GetDisplayName(nearUnits),
            NearAngle = NearParameter.ANGLE.IsSelected(nearUnits),
            NearAngleDisplayName = NearParameter.ANGLE.GetDisplayName(nearUnits),
            NearDistanceAlong = NearParameter.DISTANCE_ALONG.IsSelected(nearUnits),
            NearDistanceAlongDisplayName = NearParameter.DISTANCE_ALONG.GetDisplayName(nearUnits),
            NearLineSides = NearParameter.LINE_SIDE.IsSelected(nearUnits),
            NearLineSidesDisplayName = NearParameter.LINE_SIDE.GetDisplayName(nearUnits),
            NearInputIDs = NearParameter.INPUT_ID.IsSelected(nearUnits),
            NearInputIDsDisplayName = NearParameter.INPUT_ID.GetDisplayName(nearUnits),
            NearInputXs = NearParameter.INPUT_X.IsSelected(nearUnits),
            NearInputXsDisplayName = NearParameter.INPUT_X.GetDisplayName(nearUnits),
            NearInputYs = NearParameter.INPUT_Y.IsSelected(nearUnits),
            NearInputYsDisplayName = NearParameter.INPUT_Y.GetDisplayName(nearUnits)
        };
        var toolSettings = new SpiderDiagramSettings()
        {
            MainSource = inFeaturesParameter.Value.GetDataSource(),
            UseOnlySelectedMainSource = exportOptions.UseOnlySelectedMainSource,
            CandidateSources = candidateSources,
            UseOnlySelectedCandidateSources = exportOptions.UseOnlySelectedCandidateSources,
            OutputWorkspace = outputFeatureClassParameter.GetWorkspace(),
            OutputName = outputFeatureClassParameter.GetName(),
            OutputWorkspacePath = outputFeatureClassParameter.GetFullName(),
            Overwrite = false,
            Options = exportOptions
        };

        var builder = new SpiderDiagramBuilder(toolSettings);
        await builder.ExecuteAsync(trackCancel);
        if (messages != null && builder.HasWarnings)
            messages.AddMessage(SkippedFeaturesMessage);
    }
}
