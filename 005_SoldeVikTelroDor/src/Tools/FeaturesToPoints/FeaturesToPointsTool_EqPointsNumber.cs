/*
 * Creates points spaced at equal intervals along polygon or polyline input features and writes
 * them to a new point feature class, with the number of points chosen by the user.
 * ConstructParameters builds the input, output, point-count and id-field parameters and ties the
 * output and id-field parameters to the input. ValidateParameterInternal checks each of these as
 * it changes. Execute reads the final values, records usage statistics and passes a
 * PointCreationOptions to CreatePointFeatureTool. UpdateOutputFeatureClass runs as the output
 * parameter's update handler and fills in a default output location based on the input.
 */
using System;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Tools.FeaturesToPoints
{
    internal sealed class FeaturesToPointsTool_EqPointsNumber : ToolBase
    {
        /// <summary>
        /// Used as the initial parameter value and as the fallback whenever the point count is
        /// empty, null or disabled.
        /// </summary>
        public const int DefaultPointsNumber = 10;
        /// <summary>
        /// Both the IntValueParameter bounds and the check in ValidateParameterInternal use this
        /// range of 2 to 10,000, so changing a constant updates both.
        /// </summary>
        public const int MinPointsNumber = 2;
        public const int MaxPointsNumber = 10_000;

        /// <summary>
        /// Passed to LayerSourceHelpers.DispatchAsync when it builds the default output path.
        /// </summary>
        public const string ToolNameToGenerateDefaultPath = "FeaturesToPoints";

        /// <summary>
        /// These strings are the keys for looking up parameters in the collection and also the case
        /// labels in ValidateParameterInternal, so a rename must keep both in step.
        /// </summary>
        public static class ParameterNames
        {
            public const string InputFeatures = "in_features";
            public const string OutputFeatures = "out_feature_class";
            public const string IdFieldName = "id_field_name";
            public const string PointsNumber = "points_number";
        }

        public override IParameterCollection ConstructParameters()
        {
            DatasetOptions inputDatasetOptions = new DatasetOptions
            {
                DatasetType = XtDatasetType.FeatureClass,
                GeometryTypes = new GeometryType[] { GeometryType.Polygon, GeometryType.Polyline },
            };

            SourceItemList inputFeaturesParameter = new SourceItemList(
                Name,
                ParameterNames.InputFeatures,
                inputDatasetOptions,
                ParameterType.Required,
                false);

            OutputFeatureClassParameter outputFeatureClassParameter = new OutputFeatureClassParameter(
                Name,
                ParameterNames.OutputFeatures,
                ParameterType.Required)
            {
                Geometry = GeometryType.Point,
            };
            // Making the input a host of the output lets the output parameter react to input
            // changes, and the registered handler then proposes a new default path.
            outputFeatureClassParameter.AddHostParameter(inputFeaturesParameter);
            outputFeatureClassParameter.AddUpdateHandler(UpdateOutputFeatureClass);

            IntValueParameter pointsNumberParameter = new IntValueParameter(
                Name,
                ParameterNames.PointsNumber,
                ParameterType.Required,
                ParameterDirection.Input)
            {
                Minimum = MinPointsNumber,
                Maximum = MaxPointsNumber,
                Value = DefaultPointsNumber,
            };

            FieldParameter idFieldNameParameter = new FieldParameter(
                Name,
                ParameterNames.IdFieldName,
                ParameterType.Optional,
                ParameterDirection.Input);
            // The id-field parameter depends on both the input and the output, because a field
            // choice is only meaningful once both datasets are known.
            idFieldNameParameter.AddHostParameter(inputFeaturesParameter);
            idFieldNameParameter.AddHostParameter(outputFeatureClassParameter);

            NamedItemCollection parameters = new NamedItemCollection();
            parameters.Add(inputFeaturesParameter);
            parameters.Add(outputFeatureClassParameter);
            parameters.Add(pointsNumberParameter);
            parameters.Add(idFieldNameParameter);
            return parameters;
        }

        protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
        {
            switch (param.Name)
            {
                case ParameterNames.OutputFeatures:
                    {
                        // When the chosen output is incompatible with the input sources, a
                        // high-severity error is added and the tool cannot run.
                        bool isOutputValid = await LayerSourceHelpers.AreSourcesCompatibleAsync(Parameters[ParameterNames.InputFeatures], param);
                        if (!isOutputValid)
                        {
                            result.AddError(Properties.Resources.OutputMatchesInputMessage, ErrorSeverity.High);
                        }
                        break;
                    }
                case ParameterNames.IdFieldName:
                    {
                        ParameterValidator.ValidateOidFields(
                            result,
                            (FieldParameter)param,
                            (IDataSourceCollection2)Parameters[ParameterNames.InputFeatures],
                            (IDatasetSource)Parameters[ParameterNames.OutputFeatures],
                            null,
                            true);
                        break;
                    }
                case ParameterNames.PointsNumber:
                    {
                        // A missing value falls back to 10, which is inside the range, so an empty
                        // parameter passes this check. Despite its name, this variable holds the
                        // point count.
                        double distance = ((IRangeParameter)param).Value.GetValueOrDefault(DefaultPointsNumber);
                        if (distance < MinPointsNumber || distance > MaxPointsNumber)
                        {
                            result.AddError(string.Format(Properties.Resources.PointsNumberOutOfRangeMessage, MinPointsNumber, MaxPointsNumber), ErrorSeverity.High);
                        }
                        break;
                    }
            }
            return result;
        }

        public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
        {
            SourceItemList inputDataSourceParameter = (SourceItemList)parameters[ParameterNames.InputFeatures];

            IDataSource inputDataSource = inputDataSourceParameter.FirstEntry;
            // The conditions short-circuit, so HasSelection is awaited only when neither the
            // options nor the parameter's own UseSelection flag already requires the selection.
            bool useSelection = options?.Enabled == true || inputDataSourceParameter.UseSelection || await inputDataSourceParameter.HasSelection.GetValueAsync();

            OutputFeatureClassParameter outputFeatureClassParameter = (OutputFeatureClassParameter)parameters[ParameterNames.OutputFeatures];
            string outputFeatureClass = outputFeatureClassParameter.Location;
            string name = outputFeatureClassParameter.DatasetName;
            string workspace = outputFeatureClassParameter.Workspace;

            // The statistics calls read dataset information, so they run on ArcGIS Pro's
            // QueuedTask worker thread, as the SDK requires for such access.
            await QueuedTask.Run(() =>
            {
                ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, Name);
                ParameterStatistics.SetInputRowsCount(inputDataSourceParameter, Name, useSelection);
                ParameterStatistics.SetOutputDatastoreType(outputFeatureClassParameter, Name);
            });

            IntValueParameter distanceParameter = (IntValueParameter)parameters[ParameterNames.PointsNumber];

            // Starts at the default and is replaced only when the parameter is enabled, not empty
            // and has a value. For example, a disabled parameter set to 50 still produces 10
            // points.
            double distance = DefaultPointsNumber;

            if (!distanceParameter.IsEmpty2 && distanceParameter.Enabled)
            {
                double? nullableDistance = distanceParameter.Value;

                if (nullableDistance != null)
                    distance = distanceParameter.Value.Value;
            }

            ParameterStatistics.SetEnumValue<PointCategory>(PointCategory.EQUIDISTANT_NUMBER, Name, StatisticsPropertyType.PointType);

            FieldParameter idFieldNameParameter = (FieldParameter)parameters[ParameterNames.IdFieldName];

            string idFieldName = idFieldNameParameter.Value;

            // The source id field is added only when the user asked for it and also supplied a
            // field name. A checked box with an empty name adds nothing.
            bool addIdField = idFieldNameParameter.AddField && !string.IsNullOrEmpty(idFieldName);

            StatisticsManager.SetValue(Name, StatisticsPropertyType.AddInputIdField, addIdField);

            // Count uses Convert.ToInt32, which rounds to the nearest integer. Because the value
            // comes from an integer parameter, this normally returns it unchanged, for example
            // 25.0 becomes 25.
            PointCreationOptions pointCreationOptions = new PointCreationOptions
            {
                FeatureSource = inputDataSource.ToFeatureSource(),
                UseSelection = useSelection,
                Name = name,
                WorkspacePath = workspace,
                FeatureDatasetName = outputFeatureClassParameter.FeatureDatasetName,
                AddSourceIdField = addIdField,
                SourceIdFieldName = idFieldName,
                PointType = PointCategory.EQUIDISTANT_NUMBER,
                Count = Convert.ToInt32(distance),
                Direction = PointDirection.START_TO_END,
            };

            // The cancel tracker is passed through so the point creation can be stopped partway.
            await new CreatePointFeatureTool(pointCreationOptions).ExecuteAsync(trackCancel);
        }

        /// <summary>
        /// Reads both parameters from the tool's current Parameters collection at the moment the
        /// handler fires, so the default path always reflects the latest input.
        /// </summary>
        private Task UpdateOutputFeatureClass()
        {
            IParameter outputParameter = Parameters[ParameterNames.OutputFeatures];
            IParameter inputParameter = Parameters[ParameterNames.InputFeatures];
            return LayerSourceHelpers.DispatchAsync(ToolNameToGenerateDefaultPath, outputParameter, inputParameter, false, false);
        }
    }
}
