using System;

using System.Collections.Generic;
using System.Threading.Tasks;

using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Framework.Threading.Tasks;

using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Properties;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.Tools.PointsToPolylines
{
    [Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
    public sealed class Points2PolylinesTool : ToolBase
    {
        public const string ToolNameToGenerateDefaultPath = "PolylinesFromPoints";

        public static class ParameterNames
        {
            public const string InputFeatures = "in_features";

            public const string OutputFeatures = "out_feature_class";

            public const string GroupByField = "group_by_field";

            public const string OrderByField = "order_by_field";

            public const string Tolerance = "tolerance";

            public const string CloseLine = "close_line";
        }

        [CustomizableProperty(typeof(CloseLineOption), 0, IsHidden = true)]
        public CloseLineOption CloseLine { get; set; }

        public override IParameterCollection ConstructParameters()
        {
            string pFeats = Name;
            string pFeatsName = ParameterNames.InputFeatures;
            DatasetOptions pFeatsFilter = new();
            pFeatsFilter.DatasetType = XtDatasetType.FeatureClass;
            pFeatsFilter.GeometryTypes = new List<GeometryType>(new[] { GeometryType.Point });
            SourceItemList pInFeatures
                = new SourceItemList(pFeats, pFeatsName, pFeatsFilter,
                                     ParameterType.Required,
                                     false);

            OutputFeatureClassParameter pOutFeatureClass
                = new OutputFeatureClassParameter(Name, ParameterNames.OutputFeatures,
                                                  ParameterType.Required);
            pOutFeatureClass.SetGeometryType(GeometryType.Polyline);
            pOutFeatureClass.AddHostParameter(pInFeatures);
            pOutFeatureClass.AddUpdateHandler(UpdateOutputFeatureClass);

            FieldSelector pGroupByFieldParam
                = new FieldSelector(Name, ParameterNames.GroupByField,
                                    ParameterType.Optional,
                                    ParameterDirection.Input);
            pGroupByFieldParam.AddHostParameter(pInFeatures);

            FieldSelector pOrderByFieldParam
                = new FieldSelector(Name, ParameterNames.OrderByField,
                                    ParameterType.Optional,
                                    ParameterDirection.Input);
            pOrderByFieldParam.AddHostParameter(pInFeatures);

            LinearUnitParameter ptoleranceParam
                = new LinearUnitParameter(Name, ParameterNames.Tolerance,
                                          ParameterType.Optional,
                                          ParameterDirection.Input);
            ptoleranceParam.AddHostParameter(pInFeatures);
            ptoleranceParam.AddUpdateHandler(UpdateUnits);

            EnumValueParameter<CloseLineOption> pCloseLineParam
                = new EnumValueParameter<CloseLineOption>(Name, ParameterNames.CloseLine,
                                                          ParameterType.Optional,
                                                          ParameterDirection.Input,
                                                          null)
                {
                    Value = CloseLineOption.DONT_CLOSE_LINE
                };

            NamedItemCollection resultParameters = new();

            resultParameters.Add(pInFeatures);
            resultParameters.Add(pOutFeatureClass);
            resultParameters.Add(pGroupByFieldParam);
            resultParameters.Add(pOrderByFieldParam);
            resultParameters.Add(ptoleranceParam);
            resultParameters.Add(pCloseLineParam);

            return resultParameters;
        }

        protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
        {
            await Task.Yield();

            if (param.Name == ParameterNames.InputFeatures)
            {
                bool isValid = await LayerSourceHelpers.AreSourcesCompatibleAsync(param, Parameters[ParameterNames.OutputFeatures]);
                if (!isValid)
                {
                    result.AddError(Properties.Resources.MessageOutputNotValid, ErrorSeverity.High);
                }
            }

            return result;
        }

        public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
        {
            SourceItemList inputDataSourceParameter
                = (SourceItemList)parameters[ParameterNames.InputFeatures];

            IDataSource inputDatasetInfo = inputDataSourceParameter.FirstEntry;

            bool useSelection = options?.Enabled == true ||
                                inputDataSourceParameter.UseSelection == true;

            if (!useSelection)
            {
                var selectionTask = inputDataSourceParameter.HasSelection.GetValueAsync();
                if (!selectionTask.IsCompleted)
                {
                    await selectionTask;
                }

                useSelection = selectionTask.Result;
            }

            OutputFeatureClassParameter outputFeatureClassParameter
                = (OutputFeatureClassParameter)parameters[ParameterNames.OutputFeatures];

            await QueuedTask.Run(delegate
            {
                ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, Name);
                ParameterStatistics.SetInputRowsCount(inputDataSourceParameter, Name, useSelection);
                ParameterStatistics.SetOutputDatastoreType(outputFeatureClassParameter, Name);
            });

            string outputWorkspace = outputFeatureClassParameter.Workspace;
            string outputFeatureDataset = outputFeatureClassParameter.FeatureDatasetName;
            string out_featureclass = outputFeatureClassParameter.DatasetName;
            string groupBy = ((FieldSelector)parameters[ParameterNames.GroupByField]).SelectedFieldName;
            string orderBy = ((FieldSelector)parameters[ParameterNames.OrderByField]).SelectedFieldName;
            LinearUnitParameter toleranceParameter = (LinearUnitParameter)parameters[ParameterNames.Tolerance];
            StatisticsManager.SetValue(Name, StatisticsPropertyType.ToleranceUnits, toleranceParameter.SelectedUnits);
            EnumValueParameter<CloseLineOption> closeLineParameter
                = (EnumValueParameter<CloseLineOption>)parameters[ParameterNames.CloseLine];
            StatisticsManager.SetValue(Name, StatisticsPropertyType.CloseLine, closeLineParameter.Value);

            FeatureSource inputFeatureSource = inputDatasetInfo.ToFeatureSource();

            double? toleranceValue;
            GroupingSettings settings = new GroupingSettings
            {
                FeatureSource = inputFeatureSource,
                UseSelection = useSelection,
                WorkspacePath = outputWorkspace,
                FeatureDatasetName = outputFeatureDataset,
                Name = out_featureclass,
                GroupFieldNames = string.IsNullOrEmpty(groupBy) ? null : new List<string> { groupBy },
                UseOrderField = !string.IsNullOrEmpty(orderBy),
                OrderFieldName = orderBy,
                Tolerance = new Distance
                {
                    Units = toleranceParameter.SelectedUnits == default ? null : toleranceParameter.SelectedUnits.ToLinearUnit(),
                    Value = (toleranceValue = toleranceParameter.Value).GetValueOrDefault()
                }
            };

            bool? hasM = null;
            bool? hasZ = null;

            await QueuedTask.Run(delegate ()
            {
                hasM = inputFeatureSource.HasMeasures();
                hasZ = inputFeatureSource.GetHasZ();
            });

            var args = new FeatureEditTask(settings, closeLineParameter.Value == CloseLineOption.CLOSE_LINE)
            {
                HasM = hasM,
                HasZ = hasZ
            };

            var task = args.ExecuteAsync(trackCancel);

            await task;
        }

        public override void SaveParametersState()
        {
            base.SaveParametersState();
            EnumValueParameter<CloseLineOption> closeLineParameter
                = (EnumValueParameter<CloseLineOption>)Parameters[ParameterNames.CloseLine];
            this.CloseLine = closeLineParameter.Value;
        }

        public override void LoadParametersState()
        {
            base.LoadParametersState();
            ((EnumValueParameter<CloseLineOption>)Parameters[ParameterNames.CloseLine]).Value = this.CloseLine;
        }

        private Task UpdateOutputFeatureClass()
        {
            IParameter tolerance = Parameters[ParameterNames.Tolerance];
            IParameter inputDataSourceParameter = Parameters[ParameterNames.InputFeatures];

            return LayerSourceHelpers.DispatchAsync("Copy features",
                                                          Parameters[ParameterNames.OutputFeatures],
                                                          inputDataSourceParameter,
                                                          false,
                                                          false);
        }

        private Task UpdateUnits()
        {
            LinearUnitParameter unitsParameter = (LinearUnitParameter)Parameters[ParameterNames.Tolerance];
            ArcGIS.Core.Geometry.SpatialReference spatialReference
                = ((SourceItemList)Parameters[ParameterNames.InputFeatures]).GetSpatialReference();
            unitsParameter.ApplySpatialReference(spatialReference);

            return Task.CompletedTask;
        }
    }
}
