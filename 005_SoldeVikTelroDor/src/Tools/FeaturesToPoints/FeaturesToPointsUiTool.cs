using System;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Tools.FeaturesToPoints
{
    [Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
    public sealed class FeaturesToPointsUiTool : ToolBase
    {
        public const int DefaultPointsNumber = 10;
        public const int MinPointsNumber = 2;
        public const int MaxPointsNumber = 10000;

        public const string ToolNameToGenerateDefaultPath = "FeaturesToPoints";

        public static class ParameterNames
        {
            public const string InputFeatures = "in_features";
            public const string OutputFeatures = "out_feature_class";
            public const string PointType = "point_type";
            public const string IdFieldName = "id_field_name";
            public const string Interval = "interval";
            public const string PointsNumber = "points_number";
            public const string PointDirection = "point_direction";
        }

        [CustomizableProperty(typeof(PointCategory), 1)]
        public PointCategory PointType { get; set; }

        [CustomizableProperty(typeof(PointDirection), 0)]
        public PointDirection PointDirectionType { get; set; }

        [CustomizableProperty(DefaultPointsNumber, Min = MinPointsNumber, Max = MaxPointsNumber, IsHidden = true)]
        public int PointCount { get; set; }

        [CustomizableProperty((object)null)] // no default
        public IntervalConfig Interval { get; set; }

        [CustomizableProperty((object)null)] // no default
        public IdField IdField { get; private set; }

        public sealed class IntervalConfig
        {
            [CustomizableProperty((object)null)]
            public double? Value { get; set; }

            [CustomizableProperty(typeof(Units), 9)]
            public Units Units { get; set; }
        }

        public override IParameterCollection ConstructParameters()
        {
            var datasetOptions = new DatasetOptions
            {
                DatasetType = XtDatasetType.FeatureClass,
                GeometryTypes = new[] { GeometryType.Polygon, GeometryType.Polyline }
            };
            var inputDataSourceParameter = new SourceItemList(Name, ParameterNames.InputFeatures, datasetOptions,
                                                                 ParameterType.Required, false);

            var outputFeatureClassParameter = new OutputFeatureClassParameter(Name, ParameterNames.OutputFeatures,
                                                                          ParameterType.Required);
            outputFeatureClassParameter.Geometry = GeometryType.Point;
            outputFeatureClassParameter.AddHostParameter(inputDataSourceParameter);
            outputFeatureClassParameter.AddUpdateHandler(UpdateOutputFeatureClass);

            var PointTypeParameter = new EnumValueParameter<PointCategory>(Name, ParameterNames.PointType,
                                                                  ParameterType.Required, ParameterDirection.Input, null);

            PointTypeParameter.ValueChanged += PointTypeParameter_ValueChanged;

            var PointDirectionParameter = new EnumValueParameter<PointDirection>(Name, ParameterNames.PointDirection,
                                                                        ParameterType.Required, ParameterDirection.Input, null);
            PointDirectionParameter.Value = PointDirection.START_TO_END;

            var intervalUnitsParameter = new LinearUnitParameter(Name, ParameterNames.Interval,
                                                             ParameterType.Required, ParameterDirection.Input);
            intervalUnitsParameter.AddHostParameter(inputDataSourceParameter);
            intervalUnitsParameter.AddHostParameter(PointTypeParameter);
            intervalUnitsParameter.AddUpdateHandler(UpdateUnits);

            var pointCountParameter = new IntValueParameter(Name, ParameterNames.PointsNumber,
                                                   ParameterType.Required, ParameterDirection.Input);

            pointCountParameter.Minimum = MinPointsNumber;
            pointCountParameter.Maximum = MaxPointsNumber;
            pointCountParameter.Value = DefaultPointsNumber;
            pointCountParameter.Label = null;
            pointCountParameter.AddHostParameter(PointTypeParameter);

            var idFieldNameParameter = new FieldParameter(Name, ParameterNames.IdFieldName,
                                                      ParameterType.Optional, ParameterDirection.Input);
            idFieldNameParameter.AddHostParameter(inputDataSourceParameter);
            idFieldNameParameter.AddHostParameter(outputFeatureClassParameter);

            var parameters = new NamedItemCollection
            {
                inputDataSourceParameter,
                outputFeatureClassParameter,
                PointTypeParameter,
                PointDirectionParameter,
                intervalUnitsParameter,
                pointCountParameter,
                idFieldNameParameter
            };

            return parameters;
        }

        private void PointTypeParameter_ValueChanged(IParameter parameter)
        {
            var pt = ((EnumValueParameter<PointCategory>) Parameters["point_type"]).Value;
            if (pt == PointCategory.EQUIDISTANT_INTERVAL)
            {
                Parameters["interval"].Enabled = true;
                Parameters["interval"].Enabled = true;
            }
            else
            {
                Parameters["interval"].Enabled = false;
                Parameters["interval"].Enabled = false;
            }

            if (pt == PointCategory.EQUIDISTANT_NUMBER)
            {
                Parameters["points_number"].Enabled = true;
            }
            else
            {
                Parameters["points_number"].Enabled = false;
            }
        }

        protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
        {
            switch (param.Name)
            {
                case ParameterNames.OutputFeatures:
                    if (!await LayerSourceHelpers.AreSourcesCompatibleAsync(Parameters[ParameterNames.InputFeatures], param))
                    {
                        result.AddError(Resources.RCC.TextResources.FeaturesToPointsOutputFeatureClassInvalid, ErrorSeverity.High);
                    }
                    break;

                case ParameterNames.IdFieldName:
                    ParameterValidator.ValidateOidFields(result, (FieldParameter) param,
                                                      (IDataSourceCollection2) Parameters[ParameterNames.InputFeatures],
                                                      (IDatasetSource) Parameters[ParameterNames.OutputFeatures],
                                                      null, true);
                    break;

                case ParameterNames.Interval:
                    if (((EnumValueParameter<PointCategory>) Parameters[ParameterNames.PointType]).Value == PointCategory.EQUIDISTANT_INTERVAL
                        && ((LinearUnitParameter) param).Value <= 0d)
                    {
                        result.AddError(string.Format(Resources.RCC.TextResources.FeaturesToPointsIntervalMustBeGreaterThan, 0), ErrorSeverity.High);
                    }
                    break;

                case ParameterNames.PointsNumber:
                    if (((EnumValueParameter<PointCategory>) Parameters[ParameterNames.PointType]).Value == PointCategory.EQUIDISTANT_NUMBER)
                    {
                        var pointsNumber = ((IRangeParameter) param).Value.GetValueOrDefault(DefaultPointsNumber);
                        if (pointsNumber < MinPointsNumber || pointsNumber > MaxPointsNumber)
                        {
                            result.AddError(string.Format(Resources.RCC.TextResources.FeaturesToPointsPointsNumberOutOfRange,
                                                            MinPointsNumber, MaxPointsNumber), ErrorSeverity.High);
                        }
                    }
                    break;
            }

            return result;
        }

        public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null,
                                           OptionSet options = null, IToolMessages messages = null)
        {
            var inputDataSourceParameter = (SourceItemList) parameters["in_features"];

            var inputSource  = inputDataSourceParameter.FirstEntry;
            var useSelection = (options != null && options.Enabled || inputDataSourceParameter.UseSelection)
                               && await inputDataSourceParameter.HasSelection.GetValueAsync();

            var outputFeatureClassParameter = (OutputFeatureClassParameter) parameters["out_feature_class"];

            var outputWorkspacePath   = outputFeatureClassParameter.Workspace;
            var outputFeatureClass    = outputFeatureClassParameter.DatasetName;
            var outputFeatureDataset  = outputFeatureClassParameter.FeatureDatasetName;

            await QueuedTask.Run(() =>
            {
                ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, Name);
                ParameterStatistics.SetInputRowsCount(inputDataSourceParameter, Name, useSelection);
                ParameterStatistics.SetOutputDatastoreType(outputFeatureClassParameter, Name);
            });

            var intervalUnitsParameter = (LinearUnitParameter) parameters["interval"];

            double radius = intervalUnitsParameter.Value.GetValueOrDefault();
            if (!intervalUnitsParameter.HasError && intervalUnitsParameter.Enabled &&
                intervalUnitsParameter.Value.HasValue)
            {
                var so = intervalUnitsParameter.SelectedUnits != Units.Unknown
                    ? intervalUnitsParameter.SelectedUnits.ToLinearUnit()
                    : null;
                if (so != null)
                {
                    var si = inputDataSourceParameter.GetSpatialReference();
                    if (!si.IsGeographic)
                    {
                        var vu = si.Unit;
                        if (vu?.UnitType == so.UnitType)
                        {
                            radius = GeometryHelpers.ConvertDistance(radius, so, vu);
                        }
                    }
                }
            }

            var pointCountParameter = (IntValueParameter) parameters["points_number"];
            var pointCount = 10d;
            if (!pointCountParameter.HasError && pointCountParameter.Enabled && pointCountParameter.Value.HasValue)
            {
                var o = pointCountParameter.Value;
                pointCount = o.Value;
            }

            var pt = (EnumValueParameter<PointCategory>) parameters["point_type"];
            var pointType = pt.Value;
            ParameterStatistics.SetEnumValue(pt, Name, StatisticsPropertyType.PointType);

            var pd = (EnumValueParameter<PointDirection>) parameters["point_direction"];
            var pointDirection = pd.Value;
            ParameterStatistics.SetEnumValue(pd, Name, StatisticsPropertyType.PointDirection);

            var id = (FieldParameter) parameters["id_field_name"];
            var idFieldName = id.Value;
            var hasIdField = id.AddField && !string.IsNullOrWhiteSpace(idFieldName);

            StatisticsManager.SetValue(Name, StatisticsPropertyType.AddInputIdField, (object) hasIdField);

            var inputFeatureSource = inputSource.ToFeatureSource();

            var cofn = new PointCreationOptions
            {
                FeatureSource            = inputFeatureSource,
                UseSelection             = useSelection,
                WorkspacePath            = outputWorkspacePath,
                Name                     = outputFeatureClass,
                FeatureDatasetName       = outputFeatureDataset,
                AddSourceIdField         = hasIdField,
                SourceIdFieldName        = idFieldName,
                PointType                = pointType,
                Size                     = radius,
                Count                    = Convert.ToInt32(pointCount),
                Direction                = pointDirection
            };

            bool? hasM = null;
            bool? hasZ = null;
            await QueuedTask.Run(() =>
            {
                hasM = inputFeatureSource.HasMeasures();
                hasZ = inputFeatureSource.GetHasZ();
            });

            var cco = new CreatePointFeatureTool(cofn);
            cco.HasM = hasM;
            cco.HasZ = hasZ;
            await cco.ExecuteAsync(trackCancel);
        }

        public override void SaveParametersState()
        {
            base.SaveParametersState();

            var pointTypeParameter = (EnumValueParameter<PointCategory>) Parameters["point_type"];
            PointType = pointTypeParameter.Value;

            var pointDirectionParameter = (EnumValueParameter<PointDirection>) Parameters["point_direction"];
            PointDirectionType = pointDirectionParameter.Value;

            if (Interval == null)
            {
                Interval = new IntervalConfig();
            }

            var intervalParameter = (LinearUnitParameter) Parameters["interval"];
            Interval.Value = intervalParameter.Value.GetValueOrDefault();
            Interval.Units = intervalParameter.SelectedUnits;

            var pointCountParameter = (IntValueParameter) Parameters["points_number"];
            PointCount = Convert.ToInt32(pointCountParameter.Value.GetValueOrDefault());

            if (IdField is null)
            {
                IdField = new IdField();
            }

            var idField = (FieldParameter) Parameters["id_field_name"];
            IdField.Add = idField.AddField;
            IdField.FieldName = idField.Value;
        }

        public override void LoadParametersState()
        {
            base.LoadParametersState();

            ((EnumValueParameter<PointCategory>) Parameters["point_type"]).Value = PointType;

            ((EnumValueParameter<PointDirection>) Parameters["point_direction"]).Value = PointDirectionType;

            var intervalConfig = Interval;
            if (Interval != null)
            {
                var intervalParameter = (LinearUnitParameter) Parameters["interval"];
                intervalParameter.Value = intervalConfig.Value;
                intervalParameter.SelectedUnits = intervalConfig.Units;
            }

            ((IntValueParameter) Parameters["points_number"]).Value = PointCount;

            if (IdField is not null)
            {
                var idField = (FieldParameter) Parameters["id_field_name"];
                idField.AddField = IdField.Add;
                idField.Value = IdField.FieldName;
            }
        }

        private Task UpdateOutputFeatureClass()
        {
            var outputParameter = Parameters[ParameterNames.OutputFeatures];
            var inputParameter = Parameters[ParameterNames.InputFeatures];
            return LayerSourceHelpers.DispatchAsync("out_feature_class", outputParameter, inputParameter, false, false);
        }

        private Task UpdateUnits()
        {
            var si = ((SourceItemList) Parameters[ParameterNames.InputFeatures]).GetSpatialReference();
            ((LinearUnitParameter) Parameters[ParameterNames.Interval]).ApplySpatialReference(si);
            return Task.CompletedTask;
        }
    }
}
