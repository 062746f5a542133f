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
        throw new NotSupportedException();
    }

    public override IParameterCollection FilterParameters(IParameterCollection parameters)
    {
        var outputParameters = new NamedItemCollection();
        outputParameters.Add(GetParameter(parameters, NearParameterName._IN_FEATURES));
        outputParameters.Add(GetParameter(parameters, NearParameterName._OUTPUT_TABLE_PATH));
        outputParameters.Add(GetParameter(parameters, NearParameterName._CANDIDATE_FEATURES));
        outputParameters.Add(GetParameter(parameters, NearParameterName._SEARCH_RADIUS));
        outputParameters.Add(GetParameter(parameters, NearParameterName._METHOD));
        outputParameters.Add(GetParameter(parameters, NearParameterName._CLOSEST_COUNT));
        outputParameters.Add(GetParameter(parameters, NearParameterName._DISTANCE_UNIT));
        outputParameters.Add(GetParameter(parameters, NearParameterName._EXT_PROPERTIES));
        return outputParameters;
    }

    protected override async Task<IMessageLog> ValidateParameterInternal(
        IMessageLog result, IParameter param)
    {
        switch (Utils.GetParameterNameFromParameter(param))
        {
            case NearParameterName._OUTPUT_TABLE_PATH:
            {
                if (!await GetParameter(GetToolInfo().Parameters, NearParameterName._IN_FEATURES).IsDifferentFromAsync(param) ||
                    !await GetParameter(GetToolInfo().Parameters, NearParameterName._CANDIDATE_FEATURES).IsDifferentFromAsync(param))
                {
                    result.AddError(Resources.OutputSameAsInput, ErrorSeverity.High);
                }

                break;
            }
            case NearParameterName._EXT_PROPERTIES:
            {
                var extendedProperties = (EnumChoiceParameter<NearParameter>) param;
                var extPropsDict = extendedProperties.DisplayNames;
                if (extPropsDict != null && extPropsDict.Count != 0)
                {
                    var outputTableParameter =
                        (OutputFileParameter2) GetParameter(GetToolInfo().Parameters, NearParameterName._OUTPUT_TABLE_PATH);
                    if (!outputTableParameter.IsEmpty)
                    {
                        var fieldTypeProfile = FieldTypeProfile.FromWorkspace(outputTableParameter.Workspace);
                        if (fieldTypeProfile != null)
                        {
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
        var inFeaturesParameter = (SourceItemList) GetParameter(parameters, NearParameterName._IN_FEATURES);
        var useInputLayerSelection = inFeaturesParameter.HasDataSources ? await inFeaturesParameter.HasSelectionAsync() : false;
        var outputTableParameter = (OutputFileParameter2) GetParameter(parameters, NearParameterName._OUTPUT_TABLE_PATH);
        var candidateFeaturesParameter =
            (SourceItemList) GetParameter(parameters, NearParameterName._CANDIDATE_FEATURES);
        var useCandidateLayersSelection = candidateFeaturesParameter.HasDataSources ? await candidateFeaturesParameter.HasSelectionAsync() : false;
        ParameterStatistics.SetValue(NearParameterName.OUTPUT_TYPE, StatisticsPropertyType.OutputType,
            NearOutputType.CREATE_NEW_TABLE);
        var method = (EnumValueParameter<NearMethodType>)GetParameter(parameters, NearParameterName._METHOD);
        var distanceUnits = (EnumValueParameter<Units>)GetParameter(parameters, NearParameterName._DISTANCE_UNIT);
        var extendedProperties = (EnumChoiceParameter<NearParameter>)GetParameter(parameters, NearParameterName._EXT_PROPERTIES);
        var extPropsDict = extendedProperties.DisplayNames;
        var closestCount = (IntValueParameter)GetParameter(parameters, NearParameterName._CLOSEST_COUNT);
        var limitClosestCount = closestCount.Value is not null ? (int?)((int)closestCount.Value) : null;
        var searchRadius = (LinearUnitParameter)GetParameter(parameters, NearParameterName._SEARCH_RADIUS);
        var limitSearchRadius = (double)searchRadius.Value;

        await QueuedTask.Run(() =>
        {
            ParameterStatistics.SetInputData(inFeaturesParameter, NearParameterName.OUTPUT_TYPE);
            ParameterStatistics.SetUseSelection(inFeaturesParameter, NearParameterName.OUTPUT_TYPE, useInputLayerSelection);
            ParameterStatistics.SetCandidateData(candidateFeaturesParameter, NearParameterName.OUTPUT_TYPE);
            ParameterStatistics.SetUseSelection(candidateFeaturesParameter, NearParameterName.OUTPUT_TYPE, useCandidateLayersSelection);
            ParameterStatistics.SetOutputData(outputTableParameter, NearParameterName.OUTPUT_TYPE);
        });

        var candidateSources = candidateFeaturesParameter.DataSources.Select(d => new FeatureSource(d)).ToArray();
        var candidateGeometryTypes = await QueuedTask.Run(() =>
            candidateSources.Select(l => ClassDefinitionFactory.GetGeometryType(l.GetDefinition())).ToArray());
        var candidateTypes = string.Join(string.Empty, candidateGeometryTypes);
        ParameterStatistics.SetValue(NearParameterName.OUTPUT_TYPE, StatisticsPropertyType.CandidateDataGeometryType, candidateTypes);
        ParameterStatistics.SetEnumValue(method, NearParameterName.OUTPUT_TYPE, StatisticsPropertyType.Method);
        ParameterStatistics.SetEnumValue(distanceUnits, NearParameterName.OUTPUT_TYPE, StatisticsPropertyType.DistanceUnits);
        ParameterStatistics.SetSelectedParameters(extendedProperties, NearParameterName.OUTPUT_TYPE, NearBaseTool.ParametersProperties);
        ParameterStatistics.SetValue(NearParameterName.OUTPUT_TYPE, limitClosestCount ?? int.MaxValue, 1, StatisticsPropertyType.FeaturesMaxCount);
        ParameterStatistics.SetValue(NearParameterName.OUTPUT_TYPE, limitSearchRadius, 0, StatisticsPropertyType.Radius);
        ParameterStatistics.SetValue(NearParameterName.OUTPUT_TYPE, StatisticsPropertyType.RadiusUnits, searchRadius.SelectedUnits);

        var exportOptions = new ExportOptions
        {
            UseInputLayerSelection = useInputLayerSelection,
            UseCandidateLayersSelection = useCandidateLayersSelection,
            FeaturesMaxCount = limitClosestCount,
            SearchRadius = searchRadius.ToMeters(),
            SearchRadiusUnits = searchRadius.SelectedUnits,
            DistanceInclude = NearParameter.DISTANCE.GetValue(extPropsDict),
            DistanceRule = NearParameter.DISTANCE.GetRule(extPropsDict),
            Method = method.Value == NearMethodType.GEODESIC ? LengthMeasurementType.GEODETIC : LengthMeasurementType.PLANAR,
            DistanceUnits = distanceUnits.Value,
            FidInclude = NearParameter.FID.GetValue(extPropsDict),
            FidRule = NearParameter.FID.GetRule(extPropsDict),
            DatasetPathInclude = NearParameter.DATASET_PATH.GetValue(extPropsDict),
            DatasetPathRule = NearParameter.DATASET_PATH.GetRule(extPropsDict),
            PointXInclude = NearParameter.POINT_X.GetValue(extPropsDict),
            PointXRule = NearParameter.POINT_X.GetRule(extPropsDict),
            PointYInclude = NearParameter.POINT_Y.GetValue(extPropsDict),
            PointYRule = NearParameter.POINT_Y.GetRule(extPropsDict),
            AngleInclude = NearParameter.ANGLE.GetValue(extPropsDict),
            AngleRule = NearParameter.ANGLE.GetRule(extPropsDict),
            DistanceAlongInclude = NearParameter.DISTANCE_ALONG.GetValue(extPropsDict),
            DistanceAlongRule = NearParameter.DISTANCE_ALONG.GetRule(extPropsDict),
            LineSideInclude = NearParameter.LINE_SIDE.GetValue(extPropsDict),
            LineSideRule = NearParameter.LINE_SIDE.GetRule(extPropsDict),
            InputIdInclude = NearParameter.INPUT_ID.GetValue(extPropsDict),
            InputIdRule = NearParameter.INPUT_ID.GetRule(extPropsDict),
            InputXInclude = NearParameter.INPUT_X.GetValue(extPropsDict),
            InputXRule = NearParameter.INPUT_X.GetRule(extPropsDict),
            InputYInclude = NearParameter.INPUT_Y.GetValue(extPropsDict),
            InputYRule = NearParameter.INPUT_Y.GetRule(extPropsDict)
        };

        var processingContext = new AlignmentParameters
        {
            InputSource = new FeatureSource(inFeaturesParameter.DataSource),
            UseInputLayerSelection = useInputLayerSelection,
            CandidateSources = candidateSources,
            UseCandidateLayersSelection = useCandidateLayersSelection,
            OutputWorkspace = outputTableParameter.Workspace,
            OutputTableName = outputTableParameter.TableName,
            Options = exportOptions
        };

        var tool = new SpatialTableImporter(processingContext);
        await tool.Execute(trackCancel);
        if (messages != null && tool.Cancelled)
        {
            messages.AddMessage(Resources.OperationCancelled);
        }
    }
}
