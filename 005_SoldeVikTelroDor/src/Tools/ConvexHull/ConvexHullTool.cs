/*
 * Builds a polygon feature class from point, multipoint, line or polygon input, optionally grouped
 * by attribute fields and widened by a buffer distance. ConstructParameters creates the input,
 * output, group-by and buffer parameters and hangs the other three off the input list as host,
 * with handlers that refresh the output and buffer units when it changes. Execute reads those
 * parameters, records usage statistics, converts the buffer into spatial reference units and hands
 * a BufferOptions to GeometryEditTask. SaveParametersState and LoadParametersState copy the buffer
 * value and units to and from the customizable Buffer property.
 */
using SoldeVik.TelroDor.Parameters;
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.CIM;
using System.IO;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core.Customization_old;
using Convert = System.Convert;
using System.Reflection;
using SoldeVik.TelroDor;
using ArcGIS.Core.Geometry;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Framework.Dialogs;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Tools.ConvexHull
{
    [Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
    public sealed class ConvexHullTool : ToolBase
    {
        #region Parameter names
        /// <summary>
        /// Provides a collection of constant string values representing the names of parameters.
        /// </summary>
        public static class ParameterNames
        {
            /// <summary>
            /// These names are the keys used to fetch parameters from Parameters and from the
            /// collection passed to Execute, so they must match the names given in
            /// ConstructParameters.
            /// </summary>
            public const string InputFeatures = "in_features";
            public const string OutputFeatures = "out_feature_class";
            public const string GroupByFields = "fields";
            public const string Buffer = "buffer";
        }
        #endregion

        /// <summary>
        /// Stays null until SaveParametersState first runs; LoadParametersState restores nothing
        /// while it is null.
        /// </summary>
        [CustomizableProperty()]
        public BufferConfig Buffer
        {
            get;
            set;
        }

        public ConvexHullTool()
        {
        }

        public override IParameterCollection ConstructParameters()
        {
            // The input accepts only feature classes of the four listed geometry types.
            var inFeaturesParameter = new SourceItemList(Name, ParameterNames.InputFeatures,
                new DatasetOptions
                {
                    DatasetType = XtDatasetType.FeatureClass,
                    GeometryTypes = new[] { Objects.Geometry.GeometryType.Point, Objects.Geometry.GeometryType.Multipoint, Objects.Geometry.GeometryType.Polyline, Objects.Geometry.GeometryType.Polygon }
                },
                ParameterType.Required, false);

            var outputFCParameter = new OutputFeatureClassParameter(Name, ParameterNames.OutputFeatures, ParameterType.Required);
            outputFCParameter.SetGeometryType(Objects.Geometry.GeometryType.Polygon);
            // Linking to the input as host lets the output be refreshed through
            // UpdateOutputFeatureClass whenever the input changes.
            outputFCParameter.AddHostParameter(inFeaturesParameter);
            outputFCParameter.AddUpdateHandler(UpdateOutputFeatureClass);

            var groupByParameter = new FieldListParameter(Name, ParameterNames.GroupByFields, ParameterType.Optional);
            groupByParameter.AddHostParameter(inFeaturesParameter);

            // Minimum is 0, and ValidateParameterInternal also reports a negative distance as an
            // error.
            var bufferParameter = new LinearUnitParameter(Name, ParameterNames.Buffer, ParameterType.Optional, ParameterDirection.Input)
            {
                Minimum = 0
            };
            bufferParameter.AddHostParameter(inFeaturesParameter);
            // UpdateUnits re-reads the input's spatial reference each time this handler fires.
            bufferParameter.AddUpdateHandler(UpdateUnits);

            return new NamedItemCollection { inFeaturesParameter, outputFCParameter, groupByParameter, bufferParameter };
        }

        #region Validation

        protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
        {
            // Yielding first makes the method finish asynchronously even though the check itself
            // is synchronous.
            await Task.Yield();
            // The buffer check runs only when the output parameter is validated, so the error is
            // raised there rather than on the buffer parameter.
            if (param.Name == ParameterNames.OutputFeatures)
            {
                // Value is nullable; an empty buffer compares false with 0 and passes.
                if (((LinearUnitParameter)Parameters[ParameterNames.Buffer]).Value < 0d)
                {
                    result.AddError(ValidationStrings.BufferDistanceNoNegativeValues, ErrorSeverity.High);
                }
            }

            return result;
        }
        #endregion

        public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
        {
            var inputDataSourceParameter = (SourceItemList)parameters[ParameterNames.InputFeatures];
            IDataSource dataSource = inputDataSourceParameter.FirstEntry;

            // Selection is considered only when options are enabled or UseSelection is set, and
            // even then only if the input actually has selected features; with UseSelection true
            // but nothing selected, useSelection ends false and every feature is processed.
            bool flag = (options != null && options.Enabled) || inputDataSourceParameter.UseSelection;
            if (flag)
            {
                flag = await inputDataSourceParameter.HasSelection.GetValueAsync();
            }
            bool useSelection = flag;
            var outputFeatureClassParameter = (OutputFeatureClassParameter)parameters[ParameterNames.OutputFeatures];

            // The statistics calls run inside QueuedTask.Run, the ArcGIS Pro worker thread used
            // for data access.
            await QueuedTask.Run(() =>
            {
                ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, Name);
                ParameterStatistics.SetInputRowsCount(inputDataSourceParameter, Name, useSelection);
                ParameterStatistics.SetOutputDatastoreType(outputFeatureClassParameter, Name);
            }, TaskCreationOptions.None);

            string workspacePath = outputFeatureClassParameter.Workspace;
            string outFeaturesName = outputFeatureClassParameter.DatasetName;

            IEnumerable<IFieldDefinition> eds = ((FieldListParameter)parameters[ParameterNames.GroupByFields]).SelectedFields;
            // With no group-by fields chosen this list is empty and its count of 0 is recorded.
            List<string> strs = Enumerable.ToList<string>(Enumerable.Select<IFieldDefinition, string>(eds, f => f.Name));

            StatisticsManager.SetValue(Name, StatisticsPropertyType.GroupByFieldsCount, strs.Count);

            SpatialReference sr = inputDataSourceParameter.GetSpatialReference();
            var buffer = (LinearUnitParameter)parameters[ParameterNames.Buffer];
            double? inputBuffer = buffer.Value;
            // An empty buffer becomes 0.
            double bufferValue = inputBuffer.GetValueOrDefault();
            Units bufferUnits = buffer.SelectedUnits;

            StatisticsManager.SetValue(Name, StatisticsPropertyType.BufferUnits, buffer.SelectedUnits);

            var convexHullOptions = new BufferOptions();
            convexHullOptions.FeatureSource = dataSource.ToFeatureSource();
            convexHullOptions.UseSelection = useSelection;
            convexHullOptions.WorkspacePath = workspacePath;
            convexHullOptions.Name = outFeaturesName;
            convexHullOptions.FeatureDatasetName = outputFeatureClassParameter.FeatureDatasetName;
            convexHullOptions.GroupFieldNames = strs;
            // When the input has a spatial reference the distance is converted from the chosen
            // units into that reference's units; without one the raw number is used as is.
            convexHullOptions.Distance = sr == null ? bufferValue : UnitConverter.ConvertUnitToSpatialReference(bufferValue, UnitCatalog.ToUnit(bufferUnits), sr);

            // trackCancel may be null, as its default allows, and is passed on unchanged.
            await new GeometryEditTask(convexHullOptions).ExecuteAsync(trackCancel);
        }

        private Task UpdateOutputFeatureClass()
        {

            var outFC = Parameters[ParameterNames.OutputFeatures];
            var inputsParam = Parameters[ParameterNames.InputFeatures];

            // Refreshes the output parameter from the current input entries.
            return LayerSourceHelpers.DispatchAsync(Name, outFC, inputsParam, false, false);
        }

        private Task UpdateUnits()
        {
            var buffer = (LinearUnitParameter)Parameters[ParameterNames.Buffer];
            SpatialReference sr = ((SourceItemList)Parameters[ParameterNames.InputFeatures]).GetSpatialReference();

            // sr can be null when the input has no spatial reference; it is passed to the buffer
            // parameter as is.
            buffer.ApplySpatialReference(sr);

            return Task.CompletedTask;
        }

        public override void SaveParametersState()
        {
            base.SaveParametersState();
            // The config is created on the first save, so Buffer is non-null after any save.
            if (this.Buffer == null)
            {
                this.Buffer = new BufferConfig();
            }
            var buffer = (LinearUnitParameter)Parameters[ParameterNames.Buffer];
            // An empty buffer is stored as 0, so a later load restores 0 instead of an empty
            // value.
            this.Buffer.Value = buffer.Value.GetValueOrDefault(0d);
            this.Buffer.Units = buffer.SelectedUnits;
        }

        public override void LoadParametersState()
        {
            base.LoadParametersState();
            // With no saved config the buffer parameter keeps whatever value and units it already
            // has.
            if (this.Buffer != null)
            {
                var buffer = (LinearUnitParameter)Parameters[ParameterNames.Buffer];
                buffer.Value = this.Buffer.Value;
                buffer.SelectedUnits = this.Buffer.Units;
            }
        }
    }
}
