using SoldeVik.TelroDor.Tools.Statistics;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Tools.FeaturesToPoints
{
    internal sealed class FeaturesToPointsTool : ToolBase
    {
        public static class ParameterNames
        {
            public const string InputFeatures = "in_features";
            public const string OutputFeatures = "out_feature_class";
            public const string PointType = "point_type";
            public const string IdFieldName = "id_field_name";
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

            var inputDataSourceParameter = new SourceItemList(Name,
                                                              nameof(ParameterNames.InputFeatures),
                                                              datasetOptions,
                                                              ParameterType.Required,
                                                              false);

            var outputFeatureClassParameter = new OutputFeatureClassParameter(Name,
                                                                              nameof(ParameterNames.OutputFeatures),
                                                                              ParameterType.Required);
            outputFeatureClassParameter.SetGeometryType(GeometryType.Point);
            outputFeatureClassParameter.AddHostParameter(inputDataSourceParameter);
            outputFeatureClassParameter.AddUpdateHandler(UpdateOutputFeatureClass);

            var choiceParameter = new EnumValueParameter<PointCategory>(Name,
                                                                        nameof(ParameterNames.PointType),
                                                                        ParameterType.Required,
                                                                        ParameterDirection.Input,
                                                                        x => x != PointCategory.EQUIDISTANT_INTERVAL && x != PointCategory.EQUIDISTANT_NUMBER);
            choiceParameter.Value = PointCategory.ALL;

            var idParameter = new FieldParameter(Name,
                                                 nameof(ParameterNames.IdFieldName),
                                                 ParameterType.Optional,
                                                 ParameterDirection.Input);
            idParameter.AddHostParameter(inputDataSourceParameter);
            idParameter.AddHostParameter(outputFeatureClassParameter);

            var resultParameters = new NamedItemCollection();
            resultParameters.Add(inputDataSourceParameter);
            resultParameters.Add(outputFeatureClassParameter);
            resultParameters.Add(choiceParameter);
            resultParameters.Add(idParameter);

            return resultParameters;
        }

        protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result,
                                                                             IParameter param)
        {
	        var parameterName = param.Name;

	        switch (parameterName)
	        {
		        case nameof(ParameterNames.OutputFeatures):
			        if (!await LayerSourceHelpers.AreSourcesCompatibleAsync(Parameters[nameof(ParameterNames.InputFeatures)], param))
				        result.AddError(ValidationMessages.InvalidOutput, ErrorSeverity.High);
			        break;
		        case nameof(ParameterNames.IdFieldName):
			        ParameterValidator.ValidateOidFields(result, (FieldParameter)param,
			                             (IDataSourceCollection2)Parameters[nameof(ParameterNames.InputFeatures)],
			                             (IDatasetSource)Parameters[nameof(ParameterNames.OutputFeatures)],
			                             null,
			                             true);
			        break;
	        }

			return result;
		}

        public override async Task Execute(IParameterCollection parameters,
                                       ICancelTracker trackCancel = null,
                                       OptionSet options = null,
                                       IToolMessages messages = null)
        {
            var inputDataSourceParameter = (SourceItemList)parameters[nameof(ParameterNames.InputFeatures)];
            var datasource = inputDataSourceParameter.FirstEntry;

            var useSelection = options?.Enabled == true || inputDataSourceParameter.UseSelection;

            if (useSelection)
                useSelection = await inputDataSourceParameter.HasSelection.GetValueAsync();

            var outputFeatureClassParameter = (OutputFeatureClassParameter)parameters[nameof(ParameterNames.OutputFeatures)];
            var outputWorkspace = outputFeatureClassParameter.Workspace;
            var outputFeatureClassName = outputFeatureClassParameter.DatasetName;
            var outputFeatureDatasetName = outputFeatureClassParameter.FeatureDatasetName;

            await QueuedTask.Run(() =>
            {
                ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, Name);
                ParameterStatistics.SetInputRowsCount(inputDataSourceParameter, Name, useSelection);
                ParameterStatistics.SetOutputDatastoreType(outputFeatureClassParameter, Name);
            });

            var pointPlacementChoice = (EnumValueParameter<PointCategory>)parameters[nameof(ParameterNames.PointType)];
            var maxOffscreenDistance = pointPlacementChoice.Value;
            SoldeVik.TelroDor.Tools.Statistics.ParameterStatistics.SetEnumValue(pointPlacementChoice,
                                                              Name,
                                                              SoldeVik.TelroDor.Tools.Statistics.StatisticsPropertyType.PointType);

            var idField = (FieldParameter)parameters[nameof(ParameterNames.IdFieldName)];
            var idFieldName = idField.Value;
            var hasIdField = idField.Enabled && !string.IsNullOrEmpty(idFieldName);
            StatisticsManager.SetValue(Name,
                                                          SoldeVik.TelroDor.Tools.Statistics.StatisticsPropertyType.AddInputIdField,
                                                          hasIdField);

            var inputFeatureSource = datasource.ToFeatureSource();

            var pointCreationOptions = new PointCreationOptions
            {
                FeatureSource = inputFeatureSource,
                UseSelection = useSelection,
                WorkspacePath = outputWorkspace,
                Name = outputFeatureClassName,
                FeatureDatasetName = outputFeatureDatasetName,
                AddSourceIdField = hasIdField,
                SourceIdFieldName = idFieldName,
                PointType = maxOffscreenDistance
            };

            bool? hasM = default;
            bool? hasZ = default;

            await QueuedTask.Run(() =>
            {
                hasM = inputFeatureSource.HasMeasures();
                hasZ = inputFeatureSource.GetHasZ();
            });

            var tool = new CreatePointFeatureTool(pointCreationOptions);
            tool.HasM = hasM;
            tool.HasZ = hasZ;

            await tool.ExecuteAsync(trackCancel);
        }

        private Task UpdateOutputFeatureClass()
        {
	        var pointType = Parameters[nameof(ParameterNames.PointType)];
	        var outputFeatureClass = Parameters[nameof(ParameterNames.OutputFeatures)];

	        return SetPrimarySymbol("SimpleSymbol - Cross (Red)",
	                                outputFeatureClass,
	                                pointType,
	                                false,
	                                false);
        }
    }
}
