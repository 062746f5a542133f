/*
 * Converts input features into an output point feature class of centroids. ConstructParameters
 * builds five linked parameters and attaches update handlers, so the weight field and location
 * choices follow the group-by field and the input's geometry. Execute records the chosen settings
 * as statistics and copies the parameter values into a CentroidOptions. It then runs a
 * CentroidOperation with that CentroidOptions. The handlers and the validator read the tool's
 * current parameters through ToolContextResolver rather than the collection passed to Execute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Tools.ShapesToCentroids;

[Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
public sealed class ShapesToCentroidsTool : ToolBase
{
	/// <summary>
	/// Passed as the tool name to LayerSourceHelpers.DispatchAsync when the output parameter is
	/// refreshed from the input.
	/// </summary>
	public const string ToolNameToGenerateDefaultPath = "ShapesToCentroids";

	/// <summary>
	/// Execute and the update handlers look parameters up by literal strings equal to these, so
	/// renaming a constant here also means changing those literals.
	/// </summary>
	public static class ParameterNames
	{
		public const string InputFeatures = "in_features";
		public const string OutputFeatureClass = "out_feature_class";
		public const string GroupByField = "group_by_field";
		public const string WeightByField = "weight_by_field";
		public const string CentroidLocation = "point_location";
	}

	/// <summary>
	/// Lists the locations offered for each input geometry type when nothing is grouped; CENTER
	/// comes first in every list.
	/// </summary>
	private static readonly Dictionary<GeometryType, CentroidLocation[]> PointLocations = new() {
		 { GeometryType.Polygon, [CentroidLocation.CENTER, CentroidLocation.LABEL] },
		 { GeometryType.Polyline, [CentroidLocation.CENTER, CentroidLocation.START, CentroidLocation.END] },
		 { GeometryType.Multipoint, [CentroidLocation.CENTER, CentroidLocation.NEAREST_TO_CENTER] },
		 { GeometryType.Point, [CentroidLocation.CENTER] },
	};

	public override IParameterCollection ConstructParameters()
	{
		var inputParameter = new SourceItemList(Name, ParameterNames.InputFeatures, new DatasetOptions { DatasetType = XtDatasetType.FeatureClass }, ParameterType.Required, false);

		var outputParameter = new OutputFeatureClassParameter(Name, ParameterNames.OutputFeatureClass, ParameterType.Required);
		outputParameter.SetGeometryType(GeometryType.Point);
		outputParameter.AddHostParameter(inputParameter);
		// The output is hosted by the input, and UpdateOutputFeatureClass recomputes its value
		// from it.
		outputParameter.AddUpdateHandler(UpdateOutputFeatureClass);

		var groupByParameter = new FieldListParameter(Name, ParameterNames.GroupByField, ParameterType.Optional);
		groupByParameter.AddHostParameter(inputParameter);

		var weightByParameter = new FieldSelector(Name, ParameterNames.WeightByField, ParameterType.Optional, ParameterDirection.Input);
		weightByParameter.AddHostParameter(inputParameter);
		// Hosted by both input and group-by, because its visibility depends on whether group-by
		// fields are chosen.
		weightByParameter.AddHostParameter(groupByParameter);
		weightByParameter.AddUpdateHandler(UpdateWeightByField);

		// Defaults to CENTER, the one location present in every list of PointLocations and in the
		// grouped case.
		var locationParameter = new EnumValueParameter<CentroidLocation>(Name, ParameterNames.CentroidLocation, ParameterType.Required, ParameterDirection.Input, null) { Value = CentroidLocation.CENTER };
		locationParameter.AddHostParameter(inputParameter);
		locationParameter.AddHostParameter(groupByParameter);
		locationParameter.AddUpdateHandler(UpdateCentroidLocationParameter);

		return new NamedItemCollection { inputParameter, outputParameter, groupByParameter, weightByParameter, locationParameter };
	}

	protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
	{
		// Only the input parameter is checked; a failed compatibility check with the output adds a
		// warning, not an error, and every other parameter passes through unchanged.
		if (string.Equals(param.Name, ParameterNames.InputFeatures, StringComparison.OrdinalIgnoreCase))
			if (!await SelfHolder0683.CheckCompatibility(InstanceHolder1359.GetParameter(ToolContextResolver.GetParameters(this), ParameterNames.OutputFeatureClass), param))
				result.AddWarning(SelfHolder0693.GetMessage());
		return result;
	}

	public override async Task Execute(IParameterCollection parameters, ICancelTracker? trackCancel = null, OptionSet? options = null, IToolMessages messages = null)
	{
		var inputDataSourceParameter = (SourceItemList) InstanceHolder1359.GetParameter(parameters, "in_features");
		IDataSource inputDataSource = InstanceHolder4628.GetDataSource(inputDataSourceParameter);
		// && binds tighter than ||, so the selection is wanted when options request it or the
		// parameter already has one, and is then used only if CheckSelectionAsync also succeeds;
		// with null options and an existing selection, the async check alone decides.
		bool useSelection = (options != null && SelfHolder0783.GetUseSelection(options) || DataSourceChecker.HasSelection(inputDataSourceParameter)) && await DataSourceNameReader.CheckSelectionAsync(inputDataSourceParameter);
		OutputFeatureClassParameter outputFeatureClassParameter = (OutputFeatureClassParameter) InstanceHolder1359.GetParameter(parameters, "out_feature_class");
		// The three statistics steps run as one delegate through codd and are awaited before any
		// field values are read.
		await SingletonHolder3035.codd(() =>
		{
			DataSourceParameterSetter.Apply(inputDataSourceParameter, StatisticsKeyResolver.GetKey(this));
			SelfHolder0313.ApplySelection(inputDataSourceParameter, StatisticsKeyResolver.GetKey(this), useSelection);
			OutputParameterSetter.Apply(outputFeatureClassParameter, StatisticsKeyResolver.GetKey(this));
		}, TaskCreationOptions.None);

		// Each chosen group-by field is mapped through ctby, giving an empty array when no field
		// is selected.
		string[] groupBy = InstanceHolder0729.GetFields((FieldListParameter) InstanceHolder1359.GetParameter(parameters, "group_by_field")).Select(x => InstanceHolder0599.ctby(x)).ToArray();
		string weightByField = FieldNameReader2.GetFieldName((FieldSelector) InstanceHolder1359.GetParameter(parameters, "weight_by_field"));
		var centroidLocation = ((EnumValueParameter<CentroidLocation>) InstanceHolder1359.GetParameter(parameters, "point_location")).Value;
		ParameterStatistics.SetEnumValue<CentroidLocation>(((EnumValueParameter<CentroidLocation>) InstanceHolder1359.GetParameter(parameters, "point_location")), StatisticsKeyResolver.GetKey(this), StatisticsPropertyType.CentroidLocation);
		// Records UseWeightField as the negation of Slot260.cpca applied to the weight field name,
		// next to the number of group-by fields.
		SingletonHolder2475.SetStatistic(StatisticsKeyResolver.GetKey(this), StatisticsPropertyType.UseWeightField, !Slot260.cpca(weightByField));
		SingletonHolder2475.SetStatistic(StatisticsKeyResolver.GetKey(this), StatisticsPropertyType.GroupByFieldsCount, groupBy.Length);
		FeatureSource inputFeatureSource = SelfHolder0333.GetFeatureSource(inputDataSource);

		// Workspace, feature dataset and dataset name of the output are copied separately, so the
		// operation gets the output location in parts.
		CentroidOptions centroidOptions = ExecutionResultFactory2.Create();
		centroidOptions.FeatureSource = inputFeatureSource;
		centroidOptions.UseSelection = useSelection;
		centroidOptions.WorkspacePath = outputFeatureClassParameter.Workspace;
		centroidOptions.FeatureDatasetName = outputFeatureClassParameter.FeatureDatasetName;
		centroidOptions.Name = outputFeatureClassParameter.DatasetName;
		centroidOptions.GroupFieldNames = groupBy;
		centroidOptions.WeightFieldName = weightByField;
		centroidOptions.PointLocation = centroidLocation;
		CentroidOperation executor = new CentroidOperation(centroidOptions);

		// The worker reads the input's z-awareness and measures from the feature source itself (CentroidOperation.ProcessAsync).
		await executor.ExecuteAsync(trackCancel);
	}

	/// <summary>
	/// Rebuilds the output value from the input each time the handler fires, through the same
	/// dispatch used for default paths.
	/// </summary>
	private Task UpdateOutputFeatureClass()
	{
		IParameter outputFC = InstanceHolder1359.GetParameter(ToolContextResolver.GetParameters(this), "out_feature_class");
		IParameter inputDataSourceParameter = InstanceHolder1359.GetParameter(ToolContextResolver.GetParameters(this), "in_features");

		return LayerSourceHelpers.DispatchAsync(ToolNameToGenerateDefaultPath, outputFC, inputDataSourceParameter, false, false);
	}

	private Task UpdateWeightByField()
	{
		FieldSelector obj = (FieldSelector) InstanceHolder1359.GetParameter(ToolContextResolver.GetParameters(this), "weight_by_field");
		// The weight field is shown only when at least one group-by field is chosen.
		var visible = InstanceHolder0729.GetFields((FieldListParameter) InstanceHolder1359.GetParameter(ToolContextResolver.GetParameters(this), "group_by_field")).Any();
		ParameterResetter.SetVisible(obj, visible);
		// Hiding also clears the value, so Execute never receives a weight field left over from an
		// earlier grouping.
		if (!visible) { StaticHolder017.SetValue(obj, null); }
		return Slot047.GetCompletedTask();
	}

	/// <summary>
	/// Without grouping, the choices come from PointLocations for the input's geometry type, for
	/// example CENTER, START and END for a polyline. Once a group-by field is added, only CENTER is
	/// offered. A geometry type missing from the map also leaves only CENTER.
	/// </summary>
	private Task UpdateCentroidLocationParameter()
	{
		CentroidLocation[] choiceList = [CentroidLocation.CENTER];
		if (!InstanceHolder0729.GetFields((FieldListParameter) InstanceHolder1359.GetParameter(ToolContextResolver.GetParameters(this), "group_by_field")).Any())
		{
			CentroidLocation[]? values;
			if (PointLocations.TryGetValue(SingletonHolder34112.GetGeometryType(InstanceHolder4628.GetDataSource((SourceItemList) InstanceHolder1359.GetParameter(ToolContextResolver.GetParameters(this), "in_features"))), out values))
			{
				choiceList = values;
			}
		}
		var fieldParameter = (EnumValueParameter<CentroidLocation>) InstanceHolder1359.GetParameter(ToolContextResolver.GetParameters(this), "point_location");
		// The current value is handed over with the new list, which may no longer contain it.
		CentroidLocationSetter.SetChoices(fieldParameter, choiceList, fieldParameter.Value);
		return Slot047.GetCompletedTask();
	}
}
