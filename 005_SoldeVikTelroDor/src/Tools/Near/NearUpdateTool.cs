/*
 * Runs the update form of a Near operation, from parameter checks through to the field update
 * itself. FilterParameters narrows a parameter collection to the six entries the tool uses, and
 * ValidateParameterInternal checks the input features and the extended properties. Execute reads
 * each parameter by name, records usage statistics and builds ExportOptions inside
 * OperationOptions. It then hands these to a FieldSetupOperation that runs asynchronously. Reads
 * of layer row counts, datastore types and candidate geometry types run inside QueuedTask.Run, the
 * ArcGIS Pro worker thread.
 */
using ArcGIS.Desktop.Framework.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Tools.Near;

[Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
internal sealed class NearUpdateTool : NearBaseTool
{
    public override IParameterCollection ConstructParameters()
    {
        // The tool cannot build its own parameters, so every call throws and the collection must
        // come from elsewhere.
        throw new NotSupportedException();
    }

    public override IParameterCollection FilterParameters(IParameterCollection parameters)
    {
        // A fresh collection keeps only these six entries, in this order, so any other parameter
        // in the source collection is dropped.
        NamedItemCollection newParameters = new();

        newParameters.Add(parameters[NearParameterName._IN_FEATURES]);
        newParameters.Add(parameters[NearParameterName._CANDIDATE_FEATURES]);
        newParameters.Add(parameters[NearParameterName._METHOD]);
        newParameters.Add(parameters[NearParameterName._DISTANCE_UNIT]);
        newParameters.Add(parameters[NearParameterName._EXT_PROPERTIES]);
        newParameters.Add(parameters[NearParameterName._SEARCH_RADIUS]);

        return newParameters;
    }

    protected override Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
    {
        string name = param.Name;
        switch (name)
        {
            case NearParameterName._IN_FEATURES:
                // An empty input source collection is reported as a high-severity error; other
                // parameter names pass through with no check.
                if (((IDataSourceCollection2)param).IsEmpty2)
                {
                    result.AddError(Properties.Resources.InputFeaturesAreInvalid, ErrorSeverity.High);
                }
                break;
            case NearParameterName._EXT_PROPERTIES:
                // The chosen field names are checked against the input features, so the input
                // parameter is read from the tool's own Parameters rather than from the parameter
                // being validated.
                IParameterSet<NearParameter> methodParameter = (IParameterSet<NearParameter>)param;
                IDataSourceCollection2 inFeaturesParameter = (IDataSourceCollection2)Parameters[NearParameterName._IN_FEATURES];
                ParameterValidator.ValidateTableFields(result, methodParameter, inFeaturesParameter);
                break;
        }

        // Validation does no asynchronous work, so the log is returned in an already completed
        // task.
        return Task.FromResult(result);
    }

    /// <summary>
    /// Executes the Near process with 'Update' method.
    /// </summary>
    /// <param name="parameters">Parameter values in a parameters struct.</param>
    /// <param name="trackCancel">Cancellation tracker.</param>
    /// <param name="options">Additional tool process options.</param>
    /// <param name="messages">Tool process message helper.</param>
    public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
    {
        SourceItemList inFeaturesParameter = (SourceItemList)parameters[NearParameterName._IN_FEATURES];
        // The selection flags are read once here and then drive both the row-count statistics and
        // whether the operation uses only selected rows.
        bool useInputLayerSelection = await inFeaturesParameter.HasSelection.GetValueAsync();

        SourceItemList candidateFeaturesParameter = (SourceItemList)parameters[NearParameterName._CANDIDATE_FEATURES];
        bool useCandidateLayersSelection = await candidateFeaturesParameter.HasSelection.GetValueAsync();

        StatisticsManager.SetValue(Name, StatisticsPropertyType.OutputType, NearOutputType.ADD);

        EnumValueParameter<NearMethodType> methodParameter = (EnumValueParameter<NearMethodType>)parameters[NearParameterName._METHOD];
        EnumValueParameter<Units> unitsParameter = (EnumValueParameter<Units>)parameters[NearParameterName._DISTANCE_UNIT];
        EnumChoiceParameter<NearParameter> parametersParameter = (EnumChoiceParameter<NearParameter>)parameters[NearParameterName._EXT_PROPERTIES];
        IReadOnlyDictionary<NearParameter, string> parametersParameterList = parametersParameter.DisplayNames;

        LinearUnitParameter radiusParameter = (LinearUnitParameter)parameters[NearParameterName._SEARCH_RADIUS];
        // A missing radius counts as 0.0 for statistics only, because Tolerance below tests
        // HasValue and stays null instead of becoming zero.
        double radius = radiusParameter.Value ?? 0.0;

        // Datastore types and row counts for input and candidates are gathered together in one
        // call on the worker thread.
        await QueuedTask.Run(() =>
        {
            ParameterStatistics.SetInputDatastoreType(inFeaturesParameter, Name);
            ParameterStatistics.SetInputRowsCount(inFeaturesParameter, Name, useInputLayerSelection);
            ParameterStatistics.SetCandidateDatastoreType(candidateFeaturesParameter, Name);
            ParameterStatistics.SetCandidateRowsCount(candidateFeaturesParameter, Name, useCandidateLayersSelection);
        });

        // Candidate entries are converted once, and the same array serves both the geometry-type
        // statistic and the operation.
        FeatureSource[] candidateSources = candidateFeaturesParameter.Entries.Select(d => d.ToFeatureSource()).ToArray();

        var geometryTypes = await QueuedTask.Run(() =>
            candidateSources.Select(l => l.GetGeometryType()).ToArray());

        // The geometry types are joined with no separator, so two sources that print as Point and
        // Polyline give "PointPolyline".
        string candidateFeatureGeometryType = string.Join(string.Empty, geometryTypes);
        StatisticsManager.SetValue(Name, StatisticsPropertyType.CandidateDataGeometryType, candidateFeatureGeometryType);

        ParameterStatistics.SetEnumValue(methodParameter, Name, StatisticsPropertyType.Method);
        ParameterStatistics.SetEnumValue(unitsParameter, Name, StatisticsPropertyType.DistanceUnits);
        ParameterStatistics.SetSelectedParameters(parametersParameter, Name, ParametersProperties);
        ParameterStatistics.SetValuePosition(Name, radius, 0d, StatisticsPropertyType.Radius);
        StatisticsManager.SetValue(Name, StatisticsPropertyType.RadiusUnits, radiusParameter.SelectedUnits);

        // Each optional output pairs an on/off flag from GetAddParameter with a field name from
        // GetParameterFieldName, both keyed by a NearParameter in the display-name map. The
        // tolerance is converted from the selected unit to meters, so 2 kilometers becomes 2000.
        // Any method other than PLANAR is measured geodesically.
        ExportOptions dataStatistics = new()
        {
            Tolerance = radiusParameter.Value.HasValue ? GeometryHelpers.ConvertDistance(radius, UnitCatalog.ToUnit(radiusParameter.SelectedUnits), ArcGIS.Core.Geometry.LinearUnit.Meters) : null,
            ShowDistance = GetAddParameter(
                NearParameter.DISTANCE,
                parametersParameterList),
            DistanceFieldName = GetParameterFieldName(
                NearParameter.DISTANCE,
                parametersParameterList),
            MeasurementType = methodParameter.Value == NearMethodType.PLANAR
                ? Enums.LengthMeasurementType.Planar
                : Enums.LengthMeasurementType.Geodesic,
            DistanceUnits = unitsParameter.Value,
            ShowFid = GetAddParameter(
                NearParameter.FID,
                parametersParameterList),
            FidFieldName = GetParameterFieldName(
                NearParameter.FID,
                parametersParameterList),
            ShowDatasetPath = GetAddParameter(
                NearParameter.DATASET_PATH,
                parametersParameterList),
            DatasetPathFieldName = GetParameterFieldName(
                NearParameter.DATASET_PATH,
                parametersParameterList),
            AddXField = GetAddParameter(
                NearParameter.POINT_X,
                parametersParameterList),
            XFieldName = GetParameterFieldName(
                NearParameter.POINT_X,
                parametersParameterList),
            AddYField = GetAddParameter(
                NearParameter.POINT_Y,
                parametersParameterList),
            YFieldName = GetParameterFieldName(
                NearParameter.POINT_Y,
                parametersParameterList),
            AddAngle = GetAddParameter(
                NearParameter.ANGLE,
                parametersParameterList),
            AngleFieldName = GetParameterFieldName(
                NearParameter.ANGLE,
                parametersParameterList),
            AddDistanceAlong = GetAddParameter(
                NearParameter.DISTANCE_ALONG,
                parametersParameterList),
            DistanceAlongFieldName = GetParameterFieldName(
                NearParameter.DISTANCE_ALONG,
                parametersParameterList),
            AddLineSide = GetAddParameter(
                NearParameter.LINE_SIDE,
                parametersParameterList),
            LineSideFieldName = GetParameterFieldName(
                NearParameter.LINE_SIDE,
                parametersParameterList)
        };

        // Only the first input entry becomes the input source, while every candidate entry is
        // passed on.
        OperationOptions toolData = new()
        {
            InputSource = inFeaturesParameter.FirstEntry.ToFeatureSource(),
            UseInputSelection = useInputLayerSelection,
            CandidateSources = candidateSources,
            UseCandidateSelection = useCandidateLayersSelection,
            Options = dataStatistics
        };

        FieldSetupOperation near = new(toolData);
        // The cancel tracker is passed through as given and may be null, which is its default.
        await near.ExecuteAsync(trackCancel);

        // The warning is added only when a message helper was supplied and the finished operation
        // reports IsEnabled.
        if (messages is not null && near.IsEnabled)
        {
            messages.AddWarning(Properties.Resources.ToolProcessWarningsText);
        }
    }
}
