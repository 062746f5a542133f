/*
 * Turns polyline features into polygon features through a tool whose seven linked parameters are
 * built in ConstructParameters. Update handlers on those parameters enable, disable or clear the
 * order-by and tolerance inputs whenever the input or the algorithm choice changes.
 * ValidateParameterInternal checks the group-by field and the label point source. Execute reads
 * the settings, records statistics inside QueuedTask.Run, packs everything into a
 * PolygonBuildOptions and hands it to AlignPolygonsJob. SaveParametersState and
 * LoadParametersState copy the algorithm choice to and from the Algorithm property so it is kept
 * between sessions.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Tools.PolylinesToPolygons
{
    [SoldeVik.TelroDor.Core.Customization_old.Customizable(SoldeVik.TelroDor.Core.Customization_old.CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
    public sealed class Polylines2PolygonsTool : ToolBase
    {
        public const string ToolNameToGenerateDefaultPath = "PolygonsFromPolylines";

        /// <summary>
        /// These strings are the keys for every lookup in Parameters and in the parameters passed
        /// to Execute, and the validation switch matches on them, so renaming one value means
        /// changing all of those uses together.
        /// </summary>
        public static class ParameterNames
        {
            public const string InputFeatures = "in_features";
            public const string OutputFeatures = "out_feature_class";

            public const string GroupByField = "group_by_field";
            public const string OrderByField = "order_by_field";

            public const string Tolerance = "tolerance";
            public const string LabelPointFeatures = "label_point_features";
            public const string Algorithm = "polygon_alg";
        }

        /// <summary>
        /// Holds the algorithm choice between sessions; only SaveParametersState writes it and only
        /// LoadParametersState reads it back into the parameter.
        /// </summary>
        [CustomizableProperty(typeof(PolygonBuildingAlgorithm), 0)]
        public PolygonBuildingAlgorithm Algorithm { get; set; }

        public override IParameterCollection ConstructParameters()
        {
            // One required polyline feature class; it is the host of most other parameters, so
            // changing it re-runs their update handlers.
            var featureClassParameter =
                new SourceItemList(Name, ParameterNames.InputFeatures,
                    new DatasetOptions
                    {
                        DatasetType = XtDatasetType.FeatureClass,
                        GeometryTypes = new[] { GeometryType.Polyline }
                    },
                    ParameterType.Required, false);

            // The output is forced to polygon geometry, and hosting the input makes
            // UpdateOutputFeatureClass run again whenever the input changes.
            var outputFCParameter = new OutputFeatureClassParameter(Name, ParameterNames.OutputFeatures, ParameterType.Required);
            outputFCParameter.SetGeometryType(GeometryType.Polygon);
            outputFCParameter.AddHostParameter(featureClassParameter);
            outputFCParameter.AddUpdateHandler(UpdateOutputFeatureClass);

            var inputFieldParameter =
                new FieldSelector(Name, ParameterNames.GroupByField, ParameterType.Optional, ParameterDirection.Input);
            // OID fields are filtered out of the group-by choices.
            inputFieldParameter.AddFilter(f => f.FieldType != FieldType.OID);
            inputFieldParameter.AddHostParameter(featureClassParameter);

            // Defaults to SIMPLE, which is also the only algorithm that keeps the order-by field
            // enabled.
            var pbaChoice = new EnumValueParameter<PolygonBuildingAlgorithm>(Name, ParameterNames.Algorithm,
                ParameterType.Required, ParameterDirection.Input, null)
            { Value = PolygonBuildingAlgorithm.SIMPLE };

            var orderByFieldParameter =
                new FieldSelector(Name, ParameterNames.OrderByField, ParameterType.Optional, ParameterDirection.Input);
            orderByFieldParameter.AddFilter(f => f.FieldType != FieldType.OID);
            orderByFieldParameter.AddHostParameter(featureClassParameter);
            // Hosting the algorithm choice makes UpdateOrderByField re-run each time the algorithm
            // changes.
            orderByFieldParameter.AddHostParameter(pbaChoice);
            orderByFieldParameter.AddUpdateHandler(UpdateOrderByField);

            var toleranceParameter =
                new LinearUnitParameter(Name, ParameterNames.Tolerance, ParameterType.Optional, ParameterDirection.Input);
            toleranceParameter.AddHostParameter(featureClassParameter);
            // Hosting both the input and the algorithm lets UpdateUnits refresh the spatial
            // reference and the enabled state when either one changes.
            toleranceParameter.AddHostParameter(pbaChoice);
            toleranceParameter.AddUpdateHandler(UpdateUnits);

            var labelPointFCParameter =
                new SourceItemList(Name, ParameterNames.LabelPointFeatures,
                    new DatasetOptions
                    {
                        DatasetType = XtDatasetType.FeatureClass,
                        GeometryTypes = new[] { GeometryType.Point }
                    },
                    ParameterType.Optional, false);

            // Label points are also a host of the output, so a change to them refreshes the output
            // parameter too.
            outputFCParameter.AddHostParameter(labelPointFCParameter);

            return new NamedItemCollection
            {
                featureClassParameter,
                outputFCParameter,
                inputFieldParameter,
                pbaChoice,
                orderByFieldParameter,
                toleranceParameter,
                labelPointFCParameter
            };
        }

        protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
        {
            // Yielding makes the rest of the validation run as a continuation, not synchronously
            // inside the caller.
            await Task.Yield();

            switch (param.Name)
            {
                case ParameterNames.GroupByField:
                    {
                        // The group-by field must exist in both the input and the label point
                        // source. ContainsFieldAsync gives false when a source has no entry, so
                        // with no label points selected any group-by value produces this error.
                        if (!await ContainsFieldAsync(Parameters[ParameterNames.InputFeatures], param)
                            || !await ContainsFieldAsync(Parameters[ParameterNames.LabelPointFeatures], param))
                            result.AddError(Properties.Resources.PolylinesToPolygonsToolParameter_ErrorLabelPointsMustBeAssociatedWithPopulatedLabelField, ErrorSeverity.Unspecified);
                        break;
                    }
                case ParameterNames.LabelPointFeatures:
                    {
                        var labelPointFeatureSource = ((SourceItemList)param).FirstEntry.ToFeatureSource();
                        // Only a warning: Execute still runs, and an index below zero just turns
                        // label points off.
                        if (labelPointFeatureSource != null && GetLabelFieldIndex(labelPointFeatureSource) < 0)
                            result.AddWarning(Properties.Resources.PolylinesToPolygonsToolParameter_ErrorInvalidSelectedInputLabelPointFeatures, WarningLevel.Unspecified);
                        break;
                    }
                // Other parameters are returned without further checks.
                default:
                    return result;
            }

            return result;
        }

        /// <summary>
        /// Executes the tool logic.
        /// </summary>
        /// <param name="parameters">Contains collection of <see cref="IParameter"/>s used in this tool</param>
        public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null,
            OptionSet options = null, IToolMessages messages = null)
        {
            var inputDataSourceParameter = (SourceItemList)parameters[ParameterNames.InputFeatures];

            var inputDataSource = inputDataSourceParameter.FirstEntry;
            // A selection is used only if one is requested, by the options or by the parameter,
            // and one actually exists. Because of short-circuiting, HasSelection is only queried
            // when a selection was requested.
            var useSelection = (options?.Enabled == true || inputDataSourceParameter.UseSelection)
                && await inputDataSourceParameter.HasSelection.GetValueAsync();

            var outputFeatureClassParameter = (OutputFeatureClassParameter)parameters[ParameterNames.OutputFeatures];

            // The statistics calls run inside QueuedTask.Run, the ArcGIS Pro worker thread.
            await QueuedTask.Run(() =>
            {
                ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, Name);
                ParameterStatistics.SetInputRowsCount(inputDataSourceParameter, Name, useSelection);
                ParameterStatistics.SetOutputDatastoreType(outputFeatureClassParameter, Name);
            });

            var path = outputFeatureClassParameter.Workspace;
            var name = outputFeatureClassParameter.DatasetName;

            var groupByField = ((FieldSelector)parameters[ParameterNames.GroupByField]).SelectedFieldName;
            var orderByField = ((FieldSelector)parameters[ParameterNames.OrderByField]).SelectedFieldName;
            var tolerance = (LinearUnitParameter)parameters[ParameterNames.Tolerance];
            StatisticsManager.SetValue(Name, StatisticsPropertyType.ToleranceUnits, tolerance.SelectedUnits);

            var labelPointDataSourceParameter = (SourceItemList)parameters[ParameterNames.LabelPointFeatures];
            var labelPointFeatureSource = labelPointDataSourceParameter.FirstEntry.ToFeatureSource();
            var useLabelPointSelection = (options?.Enabled == true || labelPointDataSourceParameter.UseSelection)
                && await labelPointDataSourceParameter.HasSelection.GetValueAsync();

            // -1 is the "no label field" value. It stays -1 when no label source is given, which
            // makes UseLabelPoints false below.
            var labelFieldIndex = -1;
            if (labelPointFeatureSource != null)
                await QueuedTask.Run(() =>
                {
                    labelFieldIndex = GetLabelFieldIndex(labelPointFeatureSource);
                    ParameterStatistics.SetLabelDatastoreType(labelPointDataSourceParameter, Name);
                    ParameterStatistics.SetLabelRowsCount(labelPointDataSourceParameter, Name, useLabelPointSelection);
                });

            var pba = (EnumValueParameter<PolygonBuildingAlgorithm>)parameters[ParameterNames.Algorithm];

            // An empty group-by name becomes a null list and an empty order-by name turns
            // UseOrderField off. When SelectedUnits is 0 the tolerance gets null units, and an
            // unset tolerance value becomes 0 through GetValueOrDefault.
            var newOptions = new PolygonBuildOptions()
            {
                FeatureSource = inputDataSource.ToFeatureSource(),
                UseSelection = useSelection,
                WorkspacePath = path,
                FeatureDatasetName = outputFeatureClassParameter.FeatureDatasetName,
                Name = name,
                GroupFieldNames = string.IsNullOrEmpty(groupByField) ? null : new List<string> { groupByField },
                UseOrderField = !string.IsNullOrEmpty(orderByField),
                OrderFieldName = orderByField,
                Tolerance = new Distance
                {
                    Units = tolerance.SelectedUnits != 0 ? UnitCatalog.ToUnit(tolerance.SelectedUnits) : null,
                    Value = tolerance.Value.GetValueOrDefault()
                },
                PolygonBuildingAlgorithm = pba.Value,
                UseLabelPoints = labelFieldIndex >= 0,
                LabelFieldIndex = labelFieldIndex,
                LabelPointFeatureClass = labelPointFeatureSource,
                LabelPointHasSelectedFeatures = useLabelPointSelection
            };

            // All the building work happens in the job, which gets the cancel tracker.
            await new AlignPolygonsJob(newOptions).ExecuteAsync(trackCancel);
        }

        public override void SaveParametersState()
        {
            // The base state is saved first, and then the current algorithm value is copied into
            // the customizable property.
            base.SaveParametersState();
            var pbaChoice = (EnumValueParameter<PolygonBuildingAlgorithm>)Parameters[ParameterNames.Algorithm];
            this.Algorithm = pbaChoice.Value;
        }

        public override void LoadParametersState()
        {
            // The base load runs first, so the algorithm value restored here overwrites whatever
            // the base restored for that parameter.
            base.LoadParametersState();
            ((EnumValueParameter<PolygonBuildingAlgorithm>)Parameters[ParameterNames.Algorithm]).Value = this.Algorithm;
        }

        #region Helpers

        /// <summary>
        /// Recomputes the output parameter from the input through the shared dispatcher, using the
        /// "out_layer" key.
        /// </summary>
        private Task UpdateOutputFeatureClass()
        {
            var param = Parameters[ParameterNames.OutputFeatures];
            var inputParam = Parameters[ParameterNames.InputFeatures];

            return LayerSourceHelpers.DispatchAsync("out_layer", param, inputParam, false, false);
        }

        private Task UpdateUnits()
        {
            var choiceParam = (EnumValueParameter<PolygonBuildingAlgorithm>)Parameters[ParameterNames.Algorithm];
            var param = (LinearUnitParameter)Parameters[ParameterNames.Tolerance];

            // The input's spatial reference sets the units offered for the tolerance.
            var inputSr = ((SourceItemList)Parameters[ParameterNames.InputFeatures]).GetSpatialReference();

            param.ApplySpatialReference(inputSr);
            // Tolerance is disabled for the algorithm member whose underlying value is zero and
            // enabled for all the others.
            param.IsEnabled = choiceParam.Value != 0;
            return Task.CompletedTask;
        }

        private async Task UpdateOrderByField()
        {
            await Task.Yield();

            var pbaChoice = (EnumValueParameter<PolygonBuildingAlgorithm>)Parameters[ParameterNames.Algorithm];
            var orderByField = (FieldSelector)Parameters[ParameterNames.OrderByField];

            // When the order-by field is disabled it is also cleared, so a stale name cannot reach
            // Execute, where any non-empty name turns on UseOrderField.
            orderByField.Enabled = pbaChoice.Value == PolygonBuildingAlgorithm.SIMPLE;
            if (!orderByField.Enabled)
                orderByField.ValueAsText = string.Empty;
        }

        // The group-by field is one of the source's fields (no source: none).
        private static Task<bool> ContainsFieldAsync(IParameter source, IParameter field) =>
            Task.FromResult(((SourceItemList)source).FirstEntry?.ToSource()?.FindField(field.ValueAsText) >= 0);

        /// <summary>
        /// returns -1 if no label field is defined for the labelPointFC
        /// </summary>
        public static int GetLabelFieldIndex(FeatureSource featureSource)
        {
            // The label field index comes from the feature class when there is one; otherwise it
            // falls back to the feature layer.
            var labelPointFC = featureSource.GetFeatureClass();
            if (labelPointFC != null)
                return labelPointFC.GetLabelFieldIndex();

            try
            {
                return featureSource.FeatureLayer.GetLabelFieldIndex();
            }
            catch (Exception ex)
            {
                // A failure on the layer path is logged and not rethrown, and the method then
                // returns -1.
                SoldeVik.TelroDor.Logging.Logger.Error(ex, Properties.Resources.Polylines2polygonsTool_ErrorTryingToGetLabelFieldForFeatureSource);
            }

            return -1;
        }

        #endregion Helpers
    }
}
