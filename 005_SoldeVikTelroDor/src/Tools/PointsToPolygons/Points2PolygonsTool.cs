/*
 * Defines a tool that builds polygon output from a point feature class, optionally grouped by one
 * field and ordered by another within a search tolerance. ConstructParameters declares five
 * parameters, attaches the output, both field selectors and the tolerance to the input source, and
 * registers handlers that refresh the output and the tolerance units. ValidateParameterInternal
 * checks that the input and output sources are compatible. Execute reads the parameter values,
 * records statistics on the QueuedTask thread, packs everything into a GroupingSettings and runs a
 * FeatureEditTask2 carrying the input's M and Z flags.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Properties;
using SoldeVik.TelroDor.Tools.Statistics;
using GeometryType = SoldeVik.TelroDor.Objects.Geometry.GeometryType;

namespace SoldeVik.TelroDor.Tools.PointsToPolygons;

[Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
public sealed class Points2PolygonsTool : ToolBase
{
    public const string ToolNameToGenerateDefaultPath = "PolygonsFromPoints";

    public override IParameterCollection ConstructParameters()
    {
        // Only point feature classes are accepted, and the input is required.
        SourceItemList inputDataSourceParameter = new SourceItemList(
            Name,
            ParameterNames.InputFeatures,
            new DatasetOptions
            {
                DatasetType = XtDatasetType.FeatureClass,
                GeometryTypes = [GeometryType.Point]
            },
            ParameterType.Required,
            false);

        // The output is required and typed as polygon, whatever the input geometry.
        OutputFeatureClassParameter outputFeatureClassParameter = new OutputFeatureClassParameter(
            Name,
            ParameterNames.OutputFeatures,
            ParameterType.Required)
        {
            Geometry = GeometryType.Polygon
        };
        outputFeatureClassParameter.AddHostParameter(inputDataSourceParameter);

        // When the output parameter is updated, UpdateOutputFeatureClass recomputes it from the
        // current input.
        outputFeatureClassParameter.AddUpdateHandler(UpdateOutputFeatureClass);

        FieldSelector groupByFieldParameter = new FieldSelector(
            Name,
            ParameterNames.GroupByField,
            ParameterType.Optional,
            ParameterDirection.Input)
        {
        };
        groupByFieldParameter.AddHostParameter(inputDataSourceParameter);

        FieldSelector orderByFieldParameter = new FieldSelector(
            Name,
            ParameterNames.OrderByField,
            ParameterType.Optional,
            ParameterDirection.Input)
        {
        };

        orderByFieldParameter.AddHostParameter(inputDataSourceParameter);

        LinearUnitParameter searchToleranceParameter = new LinearUnitParameter(
            Name,
            ParameterNames.Tolerance,
            ParameterType.Optional,
            ParameterDirection.Input)
        {
        };
        searchToleranceParameter.AddHostParameter(inputDataSourceParameter);

        // Each tolerance update re-applies the input's spatial reference so the offered units
        // follow the chosen points.
        searchToleranceParameter.AddUpdateHandler(UpdateUnits);

        // Execute and the handlers look these parameters up by the ParameterNames keys, not by
        // their position in this collection.
        return new NamedItemCollection
        {
            inputDataSourceParameter,
            outputFeatureClassParameter,
            groupByFieldParameter,
            orderByFieldParameter,
            searchToleranceParameter
        };
    }

    protected override async Task<IMessageLog> ValidateParameterInternal(
        IMessageLog result,
        IParameter param)
    {
        // Yielding makes the method return to its caller before any check runs, even when the
        // parameter needs no check.
        await Task.Yield();

        // Only a change to the input triggers the compatibility check against the output; every
        // other parameter returns the log unchanged.
        if (param.Name == ParameterNames.InputFeatures &&
            !await LayerSourceHelpers.AreSourcesCompatibleAsync(
                param,
                Parameters[ParameterNames.OutputFeatures]))
        {
            result.AddError(Properties.Resources.InvalidOutputFeatureClass, ErrorSeverity.High);
        }

        return result;
    }

    public override async Task Execute(
        IParameterCollection parameters,
        ICancelTracker trackCancel = null,
        OptionSet options = null,
        IToolMessages messages = null)
    {
        SourceItemList inputDataSourceParameter = (SourceItemList)parameters[ParameterNames.InputFeatures];
        IDataSource dataSource = inputDataSourceParameter.FirstEntry;

        // The selection is used only when the options or the parameter ask for it and a selection
        // actually exists; because of short-circuiting, HasSelection is awaited only after the
        // first test passes.
        bool useSelection = (options?.Enabled == true || inputDataSourceParameter.UseSelection) &&
                            await inputDataSourceParameter.HasSelection.GetValueAsync();

        OutputFeatureClassParameter outputFeatureClassParameter =
            (OutputFeatureClassParameter)parameters[ParameterNames.OutputFeatures];

        // The statistics calls are grouped into a single QueuedTask.Run instead of running on the
        // caller's thread.
        await QueuedTask.Run(() =>
        {
            ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, Name);
            ParameterStatistics.SetInputRowsCount(inputDataSourceParameter, Name, useSelection);
            ParameterStatistics.SetOutputDatastoreType(outputFeatureClassParameter, Name);
        });

        string outputFeatureClass = outputFeatureClassParameter.Location;
        string outputWorkspace = outputFeatureClassParameter.Workspace;
        string outputName = outputFeatureClassParameter.DatasetName;

        string groupByFieldName = ((FieldSelector)parameters[ParameterNames.GroupByField]).SelectedFieldName;

        string orderByFieldName = ((FieldSelector)parameters[ParameterNames.OrderByField]).SelectedFieldName;

        LinearUnitParameter tolerance = (LinearUnitParameter)parameters[ParameterNames.Tolerance];

        StatisticsManager.SetValue(Name, StatisticsPropertyType.ToleranceUnits, tolerance.SelectedUnits);

        FeatureSource inputFeatureSource = dataSource.ToFeatureSource();

        // Blank or whitespace field names switch features off. For example, an order field of ""
        // gives UseOrderField false and a group field of " " gives a null group list. A tolerance
        // with default units gets null Units, and a missing value becomes 0.
        GroupingSettings processingParameters = new GroupingSettings
        {
            FeatureSource = inputFeatureSource,
            UseSelection = useSelection,
            WorkspacePath = outputWorkspace,
            FeatureDatasetName = outputFeatureClassParameter.FeatureDatasetName,
            Name = outputName,
            GroupFieldNames = string.IsNullOrWhiteSpace(groupByFieldName)
                ? null
                : new List<string> { groupByFieldName },
            UseOrderField = !string.IsNullOrWhiteSpace(orderByFieldName),
            OrderFieldName = orderByFieldName,
            Tolerance = new Distance
            {
                Units = tolerance.SelectedUnits != default ? UnitCatalog.ToUnit(tolerance.SelectedUnits) : null,
                Value = tolerance.Value ?? 0
            }
        };

        // Declared outside the lambda so the values read on the QueuedTask thread are visible
        // afterwards.
        bool? hasM = null;
        bool? hasZ = null;

        await QueuedTask.Run(() =>
        {
            hasM = inputFeatureSource.HasMeasures();
            hasZ = inputFeatureSource.GetHasZ();
        });

        // The input's M and Z flags are passed to the task together with the grouping settings.
        FeatureEditTask2 task = new FeatureEditTask2(processingParameters)
        {
            HasM = hasM,
            HasZ = hasZ
        };

        // trackCancel defaults to null, so the task may run without cancellation support.
        await task.ExecuteAsync(trackCancel);
    }

    #region Parameters handling

    private Task UpdateOutputFeatureClass()
    {
        var value1 = Parameters[ParameterNames.InputFeatures];
        var value2 = Parameters[ParameterNames.OutputFeatures];

        // The output parameter is passed before the input, with the same text as
        // ToolNameToGenerateDefaultPath.
        return LayerSourceHelpers.DispatchAsync(
            "PolygonsFromPoints", value2, value1, false, false);
    }

    private Task UpdateUnits()
    {
        // The input's spatial reference is read fresh on each call rather than cached.
        var tolParam = (LinearUnitParameter)Parameters[ParameterNames.Tolerance];
        var value = ((SourceItemList)Parameters[ParameterNames.InputFeatures]).GetSpatialReference();
        tolParam.ApplySpatialReference(value);

        // All the work here is synchronous, so a completed task satisfies the handler signature.
        return Task.CompletedTask;
    }

    /// <summary>
    /// These keys must match the names given in ConstructParameters, because every Parameters
    /// lookup in this class uses them.
    /// </summary>
    public static class ParameterNames
    {
        public const string InputFeatures = "in_features";
        public const string OutputFeatures = "out_feature_class";
        public const string GroupByField = "group_by_field";
        public const string OrderByField = "order_by_field";
        public const string Tolerance = "tolerance";
    }

    #endregion
}
