/*
 * Defines a hidden, customizable tool that turns point, multipoint, polyline or polygon features
 * into a polygon output feature class, optionally grouped by fields. ConstructParameters builds
 * the five parameters, and ValidateParameterInternal checks the input against the output and keeps
 * the level of detail in range. Execute reads those parameters, records usage statistics on the
 * queued task, fills a TransformOptions and runs an AsyncFeatureEditor with it.
 * SaveParametersState and LoadParametersState copy the level of detail and holes choice between
 * the parameters and the two customizable properties.
 */
using SoldeVik.TelroDor.Parameters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Tools.ConcaveHull
{
    [Customizable(
        CustomizableAttribute.CustomizationGroup.Components,
        IsHidden = true)]
    public sealed class ConcaveHullTool : ToolBase
    {
        /// <summary>
        /// These bounds are shared by the property attribute, the integer parameter and validation.
        /// Execute divides the value by 100, so the range 0..100 becomes a ratio of 0.0..1.0.
        /// </summary>
        internal const int MinLevelOfDetail = 0;
        internal const int MaxLevelOfDetail = 100;

        /// <summary>
        /// These keys name the parameters when the collection is built and when validation,
        /// execution and state saving look parameters up, so a renamed key must stay consistent
        /// across all of these.
        /// </summary>
        public static class ParameterNames
        {
            public const string InputFeatures = "in_features";
            public const string OutputFeatures = "out_feature_class";
            public const string LevelOfDetail = "level_of_detail";
            public const string GroupByFields = "group_by_fields";
            public const string AllowHoles = "allow_holes";
        }

        /// <summary>
        /// Holds the level of detail between sessions. SaveParametersState fills it and
        /// LoadParametersState writes it back into the parameter.
        /// </summary>
        [CustomizableProperty(0, Min = MinLevelOfDetail, Max = MaxLevelOfDetail)]
        public int LevelOfDetail { get; set; }

        /// <summary>
        /// True corresponds to HolesPolicy.ALLOW_HOLES and false to PREVENT_HOLES when the state is
        /// saved or loaded.
        /// </summary>
        [CustomizableProperty(null)]
        public bool AllowHoles { get; set; }

        public override IParameterCollection ConstructParameters()
        {
            // Required input, limited to feature classes whose geometry is one of the four listed
            // types.
            var inFeaturesParameter = new SourceItemList(Name, ParameterNames.InputFeatures,
                new DatasetOptions
                {
                    DatasetType = XtDatasetType.FeatureClass,
                    GeometryTypes = new[] { Objects.Geometry.GeometryType.Point, Objects.Geometry.GeometryType.Multipoint, Objects.Geometry.GeometryType.Polyline, Objects.Geometry.GeometryType.Polygon }
                },
                ParameterType.Required, false);

            var outputFCParameter = new OutputFeatureClassParameter(Name, ParameterNames.OutputFeatures, ParameterType.Required);
            outputFCParameter.SetGeometryType(Objects.Geometry.GeometryType.Polygon);
            // The output is hosted by the input parameter and refreshed through
            // UpdateOutputFeatureClass.
            outputFCParameter.AddHostParameter(inFeaturesParameter);
            outputFCParameter.AddUpdateHandler(UpdateOutputFeatureClass);

            var lodParameter = new IntValueParameter(Name, ParameterNames.LevelOfDetail, ParameterType.Required, ParameterDirection.Input)
            {
                Minimum = MinLevelOfDetail,
                Maximum = MaxLevelOfDetail
            };

            // The optional group-by list draws its fields from the input parameter it is hosted
            // by.
            var groupByParameter = new FieldListParameter(Name, ParameterNames.GroupByFields, ParameterType.Optional);
            groupByParameter.AddHostParameter(inFeaturesParameter);

            var allowHolesParameter = new EnumValueParameter<HolesPolicy>(Name, ParameterNames.AllowHoles, ParameterType.Required, ParameterDirection.Input, null);

            return new NamedItemCollection { inFeaturesParameter, outputFCParameter, lodParameter, groupByParameter, allowHolesParameter };
        }

        protected override async Task<IMessageLog> ValidateParameterInternal(
            IMessageLog result,
            IParameter param)
        {
            // Yielding makes the rest of the checks run as an asynchronous continuation.
            await Task.Yield();

            switch (param.Name)
            {
                case ParameterNames.InputFeatures:
                    // Adds a high-severity error when LayerSourceHelpers judges the input and
                    // output sources incompatible.
                    if (!(await LayerSourceHelpers.AreSourcesCompatibleAsync(param, Parameters[ParameterNames.OutputFeatures])))
                        result.AddError(Properties.Resources.WARNING_SELECT_POLYGON, ErrorSeverity.High);
                    break;

                case ParameterNames.LevelOfDetail:
                    var lodParameter = (IntValueParameter) param;
                    // For example, 150 exceeds 100 and raises the error. A null value compares
                    // false on both sides and passes.
                    if (lodParameter.Value < MinLevelOfDetail
                        || lodParameter.Value > MaxLevelOfDetail)
                        result.AddError(Properties.Resources.LOD_INVALID_MESSAGE, ErrorSeverity.High);
                    break;
            }

            return result;
        }

        public override async Task Execute(
            IParameterCollection parameters,
            ICancelTracker trackCancel = null,
            OptionSet options = null,
            IToolMessages messages = null)
        {
            var inputDataSourceParameter
                = (SourceItemList) parameters[ParameterNames.InputFeatures];
            IDataSource inputDataSource = inputDataSourceParameter.FirstEntry;

            // Selection applies only when it is requested, by enabled options or by the
            // parameter's UseSelection, and the source really has one. For example, UseSelection
            // set with nothing selected gives false.
            bool useSelection = ((options != null && options.Enabled) || inputDataSourceParameter.UseSelection)
                && await inputDataSourceParameter.HasSelection.GetValueAsync();

            var outputFeatureClassParameter
                = (OutputFeatureClassParameter) parameters[ParameterNames.OutputFeatures];

            // The statistics calls run on the queued task, and Execute waits for them before going
            // on.
            await QueuedTask.Run(() =>
            {
                ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, Name);
                ParameterStatistics.SetInputRowsCount(inputDataSourceParameter, Name, useSelection);
                ParameterStatistics.SetOutputDatastoreType(outputFeatureClassParameter, Name);
            });

            // These three values go into WorkspacePath, Name and FeatureDatasetName of the options
            // below.
            string storageFormat = outputFeatureClassParameter.Workspace;
            string storageType = outputFeatureClassParameter.DatasetName;
            string storageFields = outputFeatureClassParameter.FeatureDatasetName;

            var groupByFieldNames = ((FieldListParameter) parameters[ParameterNames.GroupByFields])
                .SelectedFields
                .Select(f => f.Name)
                .ToList();

            StatisticsManager.SetValue(Name, StatisticsPropertyType.GroupByFieldsCount, groupByFieldNames.Count);

            // A missing level of detail becomes 0.
            double lod = ((IntValueParameter) parameters[ParameterNames.LevelOfDetail]).Value.GetValueOrDefault();
            var allowHoles = (EnumValueParameter<HolesPolicy>) parameters[ParameterNames.AllowHoles];

            ParameterStatistics.SetEnumValue<HolesPolicy>(allowHoles, Name, StatisticsPropertyType.AllowHoles);

            var po = new TransformOptions();
            po.FeatureSource = inputDataSource.ToFeatureSource();
            po.UseSelection = useSelection;
            po.WorkspacePath = storageFormat;
            po.Name = storageType;
            po.FeatureDatasetName = storageFields;
            po.GroupFieldNames = groupByFieldNames;
            // For example, a level of detail of 75 gives a ratio of 0.75.
            po.Ratio = lod / 100.0;
            // IsClosed is true only for ALLOW_HOLES. Any other policy gives false.
            po.IsClosed = (allowHoles.Value == HolesPolicy.ALLOW_HOLES);
            po.IsReversed = false;

            // The cancel tracker, which may be null, is passed on so the edit can be cancelled.
            await new AsyncFeatureEditor(po).ExecuteAsync(trackCancel);
        }

        public override void SaveParametersState()
        {
            base.SaveParametersState();

            var lod = (IntValueParameter) Parameters[ParameterNames.LevelOfDetail];
            // The double value is truncated to int, and null is stored as 0.
            LevelOfDetail = (int) lod.Value.GetValueOrDefault();

            var allowHoles = (EnumValueParameter<HolesPolicy>) Parameters[ParameterNames.AllowHoles];
            AllowHoles = (allowHoles.Value == HolesPolicy.ALLOW_HOLES);
        }

        public override void LoadParametersState()
        {
            base.LoadParametersState();

            var lod = (IntValueParameter) Parameters[ParameterNames.LevelOfDetail];
            // Restores the saved integer into the nullable double parameter.
            lod.Value = (double?) LevelOfDetail;

            var allowHoles = (EnumValueParameter<HolesPolicy>) Parameters[ParameterNames.AllowHoles];
            // Any false value restores PREVENT_HOLES.
            allowHoles.Value = AllowHoles ? HolesPolicy.ALLOW_HOLES : HolesPolicy.PREVENT_HOLES;
        }

        /// <summary>
        /// Runs as the output parameter's update handler and passes the output and input parameters
        /// to DispatchAsync.
        /// </summary>
        private Task UpdateOutputFeatureClass()
        {
            var outputFeaturesParameter = Parameters[ParameterNames.OutputFeatures];
            var inputFeaturesParameter = Parameters[ParameterNames.InputFeatures];

            return LayerSourceHelpers.DispatchAsync(
                Name,
                outputFeaturesParameter,
                inputFeaturesParameter,
                false,
                false);
        }
    }
}
