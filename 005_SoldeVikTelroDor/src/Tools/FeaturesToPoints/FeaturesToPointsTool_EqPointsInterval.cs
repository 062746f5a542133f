/*
 * Turns polygon and polyline features into point features spaced at a fixed distance along each
 * feature. ConstructParameters builds five parameters; host links and update handlers keep the
 * output class, the interval's units and the id field tied to the chosen input.
 * ValidateParameterInternal checks the output against the input, checks the id field, and requires
 * a positive interval. Execute reads the values and records usage statistics inside
 * QueuedTask.Run. It converts the interval into the input's spatial reference unit when the unit
 * types agree, then passes everything to CreatePointFeatureTool through a PointCreationOptions
 * object with the EQUIDISTANT_INTERVAL category.
 */
using System;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Tools.Statistics;
using ParameterType = SoldeVik.TelroDor.Parameters.ParameterType;
using GeometryType = SoldeVik.TelroDor.Objects.Geometry.GeometryType;

namespace SoldeVik.TelroDor.Tools.FeaturesToPoints
{
    internal sealed class FeaturesToPointsTool_EqPointsInterval : ToolBase
    {
        public static class ParameterNames
        {
            public const string InputFeatures = "in_features";
            public const string OutputFeatures = "out_feature_class";
            public const string IdFieldName = "id_field_name";
            public const string Interval = "interval";
            public const string PointDirection = "point_direction";
        }

        public const int DefaultPointsNumber = 10;
        public const int MinPointsNumber = 2;
        public const int MaxPointsNumber = 10000;

        public const string ToolNameToGenerateDefaultPath = "FeaturesToPoints";

        public override IParameterCollection ConstructParameters()
        {
            var datasetOptions = new DatasetOptions();
            datasetOptions.DatasetType = XtDatasetType.FeatureClass;
            datasetOptions.GeometryTypes = new[] { GeometryType.Polygon, GeometryType.Polyline };
            // The input accepts feature classes only, and through datasetOptions only polygon or
            // polyline geometry.
            SourceItemList inputDataSourceParameter = new SourceItemList(Name, ParameterNames.InputFeatures, datasetOptions, ParameterType.Required, false);

            var outputFeatureClassParameter = new OutputFeatureClassParameter(Name, ParameterNames.OutputFeatures, ParameterType.Required);
            outputFeatureClassParameter.SetGeometryType(GeometryType.Point);
            // Hosting the output on the input lets UpdateOutputFeatureClass rebuild the output
            // from the current input whenever the update handler fires.
            outputFeatureClassParameter.AddHostParameter(inputDataSourceParameter);
            outputFeatureClassParameter.AddUpdateHandler(UpdateOutputFeatureClass);

            var pointDirectionParameter = new EnumValueParameter<PointDirection>(Name, ParameterNames.PointDirection, ParameterType.Required, ParameterDirection.Input, null);
            // START_TO_END is preset, so the required direction already has a value on a fresh
            // tool.
            pointDirectionParameter.Value = PointDirection.START_TO_END;

            var pointsIntervalParameter = new LinearUnitParameter(Name, ParameterNames.Interval, ParameterType.Required, ParameterDirection.Input);
            pointsIntervalParameter.Minimum = 1;
            // Linking the interval to the input is what lets UpdateUnits apply the input's spatial
            // reference to the interval's unit choice.
            pointsIntervalParameter.AddHostParameter(inputDataSourceParameter);
            pointsIntervalParameter.AddUpdateHandler(UpdateUnits);

            var outputInputIdFieldParameter = new FieldParameter(Name, ParameterNames.IdFieldName, ParameterType.Optional, ParameterDirection.Input);
            outputInputIdFieldParameter.AddHostParameter(inputDataSourceParameter);
            // The optional id field depends on both the input and the output, and
            // ValidateOidFields checks it against both.
            outputInputIdFieldParameter.AddHostParameter(outputFeatureClassParameter);

            return new NamedItemCollection()
            {
                inputDataSourceParameter,
                outputFeatureClassParameter,
                pointsIntervalParameter,
                pointDirectionParameter,
                outputInputIdFieldParameter
            };
        }

        protected async override Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
        {
            switch (param.Name)
            {
                case ParameterNames.OutputFeatures:
                    // Any result other than compatible from LayerSourceHelpers for the input and
                    // output adds a high-severity error, and the output stays invalid.
                    if (!await LayerSourceHelpers.AreSourcesCompatibleAsync(Parameters[ParameterNames.InputFeatures], param))
                    {
                        result.AddError(Properties.Resources.OutputMatchesInputMessage, ErrorSeverity.High);
                    }
                    break;
                case ParameterNames.IdFieldName:
                    ParameterValidator.ValidateOidFields(result, (FieldParameter)param, (IDataSourceCollection2)Parameters[ParameterNames.InputFeatures], (IDatasetSource)Parameters[ParameterNames.OutputFeatures], null, true);
                    break;
                case ParameterNames.Interval:
                    // A lifted comparison with a null Value yields false, so an empty interval
                    // adds no error here, while 0 or -5 does.
                    if (((LinearUnitParameter)param).Value <= 0)
                    {
                        result.AddError(string.Format(Properties.Resources.ValueMustBeGreaterThanMessage, 0), ErrorSeverity.High);
                    }
                    break;
            }
            return result;
        }

        public async override Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
        {
            // getting parameters values
            var inputDataSourceParameter = (SourceItemList)parameters[ParameterNames.InputFeatures];
            IDataSource inputDataSource = inputDataSourceParameter.FirstEntry;

            // Short-circuit evaluation means HasSelection is awaited only when options or the
            // parameter ask for selection. The selection is used only if one actually exists.
            bool useSelection = ((options != null && options.Enabled) || inputDataSourceParameter.UseSelection)
                && await inputDataSourceParameter.HasSelection.GetValueAsync();

            var outputFeatureClassParameter = (OutputFeatureClassParameter)parameters[ParameterNames.OutputFeatures];
            string outputFeatureClassPath = outputFeatureClassParameter.Location;
            string outputFeatureClassName = outputFeatureClassParameter.DatasetName;
            string outputWorkspacePath = outputFeatureClassParameter.Workspace;

            await QueuedTask.Run(() =>
            {
                ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, Name);
                ParameterStatistics.SetInputRowsCount(inputDataSourceParameter, Name, useSelection);
                ParameterStatistics.SetOutputDatastoreType(outputFeatureClassParameter, Name);
            });

            var intervalParameter = (LinearUnitParameter)parameters[ParameterNames.Interval];
            // With no value this gives 0, and the conversion block below is skipped, so 0 reaches
            // the point creation options.
            double interval = intervalParameter.Value.GetValueOrDefault();

            // Convert the interval into the linear unit of the input's spatial reference
            if (!intervalParameter.IsEmpty2 && intervalParameter.IsValid && intervalParameter.Value.HasValue)
            {
                // When no unit is selected, intervalUnit is null and the interval goes on as
                // entered, with no conversion.
                ArcGIS.Core.Geometry.Unit intervalUnit = intervalParameter.SelectedUnits != default ? UnitCatalog.ToUnit(intervalParameter.SelectedUnits) : null;
                if (intervalUnit != null)
                {
                    ArcGIS.Core.Geometry.SpatialReference spatialReference = inputDataSourceParameter.GetSpatialReference();
                    if (spatialReference != null && !spatialReference.IsUnknown)
                    {
                        ArcGIS.Core.Geometry.Unit spatialReferenceUnit = spatialReference.Unit;
                        // Conversion happens only when both units share a UnitType. For example,
                        // 100 feet against a metre-based projection becomes 30.48, but a linear
                        // interval against a degree-based geographic reference is left
                        // unconverted.
                        if (spatialReferenceUnit?.UnitType == intervalUnit.UnitType)
                        {
                            interval = GeometryHelpers.ConvertDistance(interval, intervalUnit, spatialReferenceUnit);
                        }
                    }
                }
            }

            PointCategory pointCategory = PointCategory.EQUIDISTANT_INTERVAL;
            var pointDirectionParameter = (EnumValueParameter<PointDirection>)parameters[ParameterNames.PointDirection];
            var pointDirection = pointDirectionParameter.Value;
            ParameterStatistics.SetEnumValue(pointDirectionParameter, Name, StatisticsPropertyType.PointDirection);

            var idFieldParameter = (FieldParameter)parameters[ParameterNames.IdFieldName];
            string idFieldName = idFieldParameter.Value;
            // The source id is added only when the field parameter is enabled and names a field,
            // so an enabled but empty choice adds none.
            bool addInputIdField = idFieldParameter.Enabled && !String.IsNullOrEmpty(idFieldName);
            StatisticsManager.SetValue(Name, StatisticsPropertyType.AddInputIdField, addInputIdField);

            var pointCreationOptions = new PointCreationOptions();
            // Only the first entry of the input list becomes the feature source.
            pointCreationOptions.FeatureSource = inputDataSource.ToFeatureSource();
            pointCreationOptions.UseSelection = useSelection;
                        pointCreationOptions.Name = outputFeatureClassName;
            pointCreationOptions.WorkspacePath = outputWorkspacePath;
            pointCreationOptions.FeatureDatasetName = outputFeatureClassParameter.FeatureDatasetName;
            pointCreationOptions.AddSourceIdField = addInputIdField;
            pointCreationOptions.SourceIdFieldName = idFieldName;
            pointCreationOptions.PointType = pointCategory;
            // Size holds the interval in spatial reference units when the conversion above
            // applied, otherwise in the units as entered.
            pointCreationOptions.Size = interval;
            pointCreationOptions.Direction = pointDirection;

            // execute tool
            await new CreatePointFeatureTool(pointCreationOptions).ExecuteAsync(trackCancel);
        }

        private Task UpdateOutputFeatureClass()
        {
            var inputLayer = Parameters[ParameterNames.InputFeatures];
            var outputLayer = Parameters[ParameterNames.OutputFeatures];
            // Returns the helper's task so the parameter framework can await the output update.
            return LayerSourceHelpers.DispatchAsync(nameof(FeaturesToPointsTool_EqPointsInterval), outputLayer, inputLayer, false, false);
        }

        private Task UpdateUnits()
        {
            var inputLayer = (SourceItemList)Parameters[ParameterNames.InputFeatures];
            var outputLayer = (LinearUnitParameter)Parameters[ParameterNames.Interval];

            var inputSpatRef = inputLayer.GetSpatialReference();
            // The interval's units follow whatever spatial reference the input currently reports,
            // so this must rerun after the input changes.
            outputLayer.ApplySpatialReference(inputSpatRef);
            return Task.CompletedTask;
        }
    }
}
