/*
 * Defines a hidden, customizable tool that takes one polygon feature class and writes a point
 * feature class with a width field and optional polygon-id and part-id fields. ConstructParameters
 * builds five cross-linked parameters and ValidateParameterInternal checks each one by its name.
 * Execute reads them, records usage statistics on the ArcGIS Pro queued task, and then passes an
 * AddFieldsParameters bundle to PartWidthFieldTool, which does the work. SaveParametersState and
 * LoadParametersState carry the three field names across sessions through the customizable string
 * properties at the end of the class.
 */
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.Core.Data.Fields;
using System;
using System.Collections.Generic;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Tools.CalculatePolygonWidth
{
	#region Tool

	/// <summary>
	/// Marked hidden in the Components customization group, so the tool and its field-name
	/// properties are registered for customization but not shown.
	/// </summary>
	[Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
	public sealed class CalculatePolygonWidthTool : ToolBase
	{
		public const string ToolNameToGenerateDefaultPath = "CalculatePolygonWidth";

		/// <summary>
		/// These defaults are the same strings as the CustomizableProperty defaults on WidthField,
		/// PolygonIdField and PartIdField, so a fresh tool and a restored one start from the same
		/// names.
		/// </summary>
		private const string _defaultWidthFieldName = "WIDTH";
		private const string _defaultOrigIdFieldName = "ORIG_OID";
		private const string _defaultPartIdFieldName = "PART_ID";

		/// <summary>
		/// These strings are the keys used to index the parameter collection in Execute, validation
		/// and state handling, so changing one changes every lookup. The three output field keys
		/// take their values from ParameterNames.
		/// </summary>
		private const string Tool_Input_Features = "in_features";
		private const string Tool_Output_Features = "out_feature_class";
		private const string Tool_Output_Width_Field = ParameterNames.WidthFieldName;
		private const string Tool_Output_Polygon_ID_Field = ParameterNames.PolygonIdFieldName;
		private const string Tool_Output_Part_ID_Field = ParameterNames.PartIdFieldName;

		#region Parameters

		/// <summary>
		/// Builds the input, then the output, then the three field-name parameters, links them, and
		/// returns them in that order.
		/// </summary>
		public override IParameterCollection ConstructParameters()
		{
			// Accepts only feature classes with polygon geometry and is required.
			SourceItemList inputDataSourceParameter = new SourceItemList(
				Name, Tool_Input_Features,
					new DatasetOptions
					{
						DatasetType = XtDatasetType.FeatureClass,
						GeometryTypes = new[] { GeometryType.Polygon },
					},
					ParameterType.Required, false);

			OutputFeatureClassParameter outputFeatureClassParameter = new OutputFeatureClassParameter(
				Name, Tool_Output_Features, ParameterType.Required);

			// Output geometry is fixed to points, whatever the input geometry.
			outputFeatureClassParameter.SetGeometryType(GeometryType.Point);
			// Hosting the output on the input lets the output react when the input changes.
			outputFeatureClassParameter.AddHostParameter(inputDataSourceParameter);

			// When the output needs refreshing, UpdateOutputFeatureClass rebuilds it from the
			// current input.
			outputFeatureClassParameter.AddUpdateHandler(UpdateOutputFeatureClass);

			// Width is the only required field name and is typed as Double. The two id fields
			// below are optional Integer fields.
			FieldParameter widthFieldNameParameter = new FieldParameter(
				Name, Tool_Output_Width_Field, ParameterType.Required, ParameterDirection.Input)
			{
				Value = _defaultWidthFieldName,
				FieldType = FieldType.Double,
			};
			widthFieldNameParameter.AddHostParameter(inputDataSourceParameter);
			widthFieldNameParameter.AddHostParameter(outputFeatureClassParameter);

			FieldParameter polygonIdFieldNameParameter = new FieldParameter(
				Name, Tool_Output_Polygon_ID_Field, ParameterType.Optional, ParameterDirection.Input)
			{
				Value = _defaultOrigIdFieldName,
				FieldType = FieldType.Integer,
			};
			polygonIdFieldNameParameter.AddHostParameter(inputDataSourceParameter);
			polygonIdFieldNameParameter.AddHostParameter(outputFeatureClassParameter);

			FieldParameter partIdFieldNameParameter = new FieldParameter(
				Name, Tool_Output_Part_ID_Field, ParameterType.Optional, ParameterDirection.Input)
			{
				Value = _defaultPartIdFieldName,
				FieldType = FieldType.Integer,
			};
			partIdFieldNameParameter.AddHostParameter(inputDataSourceParameter);
			partIdFieldNameParameter.AddHostParameter(outputFeatureClassParameter);

			// Each field parameter is hosted by the other two, matching the validators below,
			// which each check one name against the other two.
			widthFieldNameParameter.AddHostParameter(polygonIdFieldNameParameter);
			widthFieldNameParameter.AddHostParameter(partIdFieldNameParameter);
			polygonIdFieldNameParameter.AddHostParameter(widthFieldNameParameter);
			polygonIdFieldNameParameter.AddHostParameter(partIdFieldNameParameter);
			partIdFieldNameParameter.AddHostParameter(widthFieldNameParameter);
			partIdFieldNameParameter.AddHostParameter(polygonIdFieldNameParameter);

			return new NamedItemCollection
			{
				inputDataSourceParameter,
				outputFeatureClassParameter,
				widthFieldNameParameter,
				polygonIdFieldNameParameter,
				partIdFieldNameParameter,
			};
		}

		/// <summary>
		/// Execute expects the parameters to have been built by ConstructParameters, because it
		/// casts each entry to its concrete type by key.
		/// </summary>
		public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
		{
			SourceItemList inputDataSourceParameter = (SourceItemList)parameters[Tool_Input_Features];
			// Only the first entry of the input list is processed.
			IDataSource inputDataSource = inputDataSourceParameter.FirstEntry;
			FeatureSource inputFeatureSource = inputDataSource.ToFeatureSource();

			// Selection is used only if either the options or the parameter ask for it and the
			// source really has one. For example, if UseSelection is true but nothing is selected,
			// the result is false. Null options count as not enabled.
			bool useInputSelection = ((options?.Enabled ?? false) || inputDataSourceParameter.UseSelection)
				&& await inputDataSourceParameter.HasSelection.GetValueAsync();

			OutputFeatureClassParameter outputFeatureClassParameter = (OutputFeatureClassParameter)parameters[Tool_Output_Features];
			string outputFeatureClassPath = outputFeatureClassParameter.Location;
			string outputFeatureClassGdb = outputFeatureClassParameter.Workspace;
			string outputFeatureClassFeatureClass = outputFeatureClassParameter.DatasetName;

			// Reading the spatial reference must run on the ArcGIS Pro queued worker thread, so
			// the statistics that depend on it are gathered inside QueuedTask.Run.
			await QueuedTask.Run(() =>
			{
				ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, Name);
				ParameterStatistics.SetInputRowsCount(inputDataSourceParameter, Name, useInputSelection);
				ParameterStatistics.SetOutputDatastoreType(outputFeatureClassParameter, Name);

				ArcGIS.Core.Geometry.SpatialReference spatialReference = inputFeatureSource.GetSpatialReference();
				ArcGIS.Core.Geometry.Unit outputUnit = spatialReference?.Unit;

				// With no spatial reference or no unit, the output-units statistic is simply not
				// recorded.
				if (outputUnit != null)
				{
					SingletonHolder2475.SetStatistic(Name, StatisticsPropertyType.OutputUnits, UnitCatalog.FromUnit(outputUnit));
				}
			});

			string widthFieldName = ((FieldParameter)parameters[Tool_Output_Width_Field]).Value;
			// These statistic flags are set to true whatever the field values are, including an
			// empty optional id field.
			SingletonHolder2475.SetStatistic(Name, StatisticsPropertyType.AddWidthField, true);
			string origOidFieldName = ((FieldParameter)parameters[Tool_Output_Polygon_ID_Field]).Value;
			SingletonHolder2475.SetStatistic(Name, StatisticsPropertyType.AddInputIdField, true);
			string partIdFieldName = ((FieldParameter)parameters[Tool_Output_Part_ID_Field]).Value;
			SingletonHolder2475.SetStatistic(Name, StatisticsPropertyType.AddPartIdField, true);

			// The source-id field is switched on only by a non-empty name. For example, ORIG_OID
			// gives true, and an empty name gives false. The part-id name is passed as it is, even
			// when empty.
			AddFieldsParameters processParameters = new AddFieldsParameters
			{
				FeatureSource = inputFeatureSource,
				UseSelection = useInputSelection,
				WorkspacePath = outputFeatureClassGdb,
				Name = outputFeatureClassFeatureClass,
				FeatureDatasetName = outputFeatureClassParameter.FeatureDatasetName,
				WidthFieldName = widthFieldName,
				AddSourceIdField = !string.IsNullOrEmpty(origOidFieldName),
				SourceIdFieldName = origOidFieldName,
				PartIdFieldName = partIdFieldName,
			};

			PartWidthFieldTool process = new PartWidthFieldTool(processParameters);
			// The cancel tracker goes to the process unchanged and may be null.
			await process.ExecuteAsync(trackCancel);
		}

		/// <summary>
		/// Dispatches on the parameter name. Any name not listed adds nothing to the log.
		/// </summary>
		protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
		{
			// Yielding first makes the method return to its caller before any check runs.
			await Task.Yield();

			switch (param.Name)
			{
				case Tool_Input_Features:
					break;
				case Tool_Output_Features:
					// The output is checked against the input parameter. If they are not
					// compatible, a high-severity error is added.
					if (!await LayerSourceHelpers.AreSourcesCompatibleAsync(Parameters[Tool_Input_Features], param))
					{
						result.AddError(SelfHolder0693.GetMessage(), ErrorSeverity.High);
					}
					break;
				case Tool_Output_Width_Field:
					ValidateWidthFieldName(result, (FieldParameter)param, Parameters);
					break;
				case Tool_Output_Polygon_ID_Field:
					ValidatePolygonIdFieldName(result, (FieldParameter)param, Parameters);
					break;
				case Tool_Output_Part_ID_Field:
					ValidatePartIdFieldName(result, (FieldParameter)param, Parameters);
					break;
			}

			return result;
		}

		/// <summary>
		/// Base state is saved first, then the current field-name values are copied into the
		/// customizable properties.
		/// </summary>
		public override void SaveParametersState()
		{
			base.SaveParametersState();

			FieldParameter widthFieldNameParameter = (FieldParameter)Parameters[Tool_Output_Width_Field];
			WidthField = widthFieldNameParameter.Value;

			FieldParameter polygonIdFieldNameParameter = (FieldParameter)Parameters[Tool_Output_Polygon_ID_Field];
			PolygonIdField = polygonIdFieldNameParameter.Value;

			FieldParameter partIdFieldNameParameter = (FieldParameter)Parameters[Tool_Output_Part_ID_Field];
			PartIdField = partIdFieldNameParameter.Value;
		}

		/// <summary>
		/// Base state is restored first, so the field-name values below override whatever it set.
		/// </summary>
		public override void LoadParametersState()
		{
			base.LoadParametersState();

			// Width and part id are restored only when non-empty, so an empty stored name keeps
			// the default. Polygon id is restored whenever it is non-null, so a stored empty
			// string clears it, and Execute then turns AddSourceIdField off.
			if (!string.IsNullOrEmpty(WidthField))
			{
				((FieldParameter)Parameters[Tool_Output_Width_Field]).Value = WidthField;
			}

			if (PolygonIdField != null)
			{
				((FieldParameter)Parameters[Tool_Output_Polygon_ID_Field]).Value = PolygonIdField;
			}

			if (!string.IsNullOrEmpty(PartIdField))
			{
				((FieldParameter)Parameters[Tool_Output_Part_ID_Field]).Value = PartIdField;
			}
		}

		/// <summary>
		/// Passes the output and input parameters under this tool's name to
		/// LayerSourceHelpers.DispatchAsync and returns its task.
		/// </summary>
		private Task UpdateOutputFeatureClass()
		{
			IParameter outputFeatureClassParameter = Parameters[Tool_Output_Features];
			IParameter inputDataSourceParameter = Parameters[Tool_Input_Features];

			return LayerSourceHelpers.DispatchAsync(
				Name, outputFeatureClassParameter, inputDataSourceParameter, false, false);
		}

		/// <summary>
		/// Collects the polygon-id and part-id names, but only those that are enabled and
		/// non-empty. It then asks ParameterValidator to check the width name against the output
		/// dataset together with those names.
		/// </summary>
		private static void ValidateWidthFieldName(IMessageLog result,
			FieldParameter widthFieldNameParameter, IParameterCollection parameters)
		{
			IDatasetSource outputFeaturesParameter = (IDatasetSource)parameters[Tool_Output_Features];

			List<FieldDescriptor> additionalFields = new List<FieldDescriptor>();

			FieldParameter polygonIdFieldNameParameter = (FieldParameter)parameters[Tool_Output_Polygon_ID_Field];

			if (polygonIdFieldNameParameter.Enabled && !polygonIdFieldNameParameter.IsEmpty2)
			{
				additionalFields.Add(new FieldDescriptor
				{
					Name = polygonIdFieldNameParameter.Value,
					Alias = polygonIdFieldNameParameter.DisplayName,
				});
			}

			FieldParameter partIdFieldNameParameter = (FieldParameter)parameters[Tool_Output_Part_ID_Field];

			if (partIdFieldNameParameter.Enabled && !partIdFieldNameParameter.IsEmpty2)
			{
				additionalFields.Add(new FieldDescriptor
				{
					Name = partIdFieldNameParameter.Value,
					Alias = partIdFieldNameParameter.DisplayName,
				});
			}

			ParameterValidator.ValidateFieldDescriptors(result, widthFieldNameParameter, outputFeaturesParameter, additionalFields, true);
		}

		/// <summary>
		/// Same pattern as the width check, with the width and part-id names as the additional
		/// fields.
		/// </summary>
		private static void ValidatePolygonIdFieldName(IMessageLog result,
			FieldParameter polygonIdFieldNameParameter, IParameterCollection parameters)
		{
			IDatasetSource outputFeaturesParameter = (IDatasetSource)parameters[Tool_Output_Features];

			List<FieldDescriptor> additionalFields = new List<FieldDescriptor>();

			FieldParameter widthFieldNameParameter = (FieldParameter)parameters[Tool_Output_Width_Field];

			if (widthFieldNameParameter.Enabled && !widthFieldNameParameter.IsEmpty2)
			{
				additionalFields.Add(new FieldDescriptor
				{
					Name = widthFieldNameParameter.Value,
					Alias = widthFieldNameParameter.DisplayName,
				});
			}

			FieldParameter partIdFieldNameParameter = (FieldParameter)parameters[Tool_Output_Part_ID_Field];

			if (partIdFieldNameParameter.Enabled && !partIdFieldNameParameter.IsEmpty2)
			{
				additionalFields.Add(new FieldDescriptor
				{
					Name = partIdFieldNameParameter.Value,
					Alias = partIdFieldNameParameter.DisplayName,
				});
			}

			ParameterValidator.ValidateFieldDescriptors(result, polygonIdFieldNameParameter, outputFeaturesParameter, additionalFields, true);
		}

		/// <summary>
		/// Same pattern again, with the width and polygon-id names as the additional fields.
		/// </summary>
		private static void ValidatePartIdFieldName(IMessageLog result,
			FieldParameter partIdFieldNameParameter, IParameterCollection parameters)
		{
			IDatasetSource outputFeaturesParameter = (IDatasetSource)parameters[Tool_Output_Features];

			List<FieldDescriptor> additionalFields = new List<FieldDescriptor>();

			FieldParameter widthFieldNameParameter = (FieldParameter)parameters[Tool_Output_Width_Field];

			if (widthFieldNameParameter.Enabled && !widthFieldNameParameter.IsEmpty2)
			{
				additionalFields.Add(new FieldDescriptor
				{
					Name = widthFieldNameParameter.Value,
					Alias = widthFieldNameParameter.DisplayName,
				});
			}

			FieldParameter polygonIdFieldNameParameter = (FieldParameter)parameters[Tool_Output_Polygon_ID_Field];

			if (polygonIdFieldNameParameter.Enabled && !polygonIdFieldNameParameter.IsEmpty2)
			{
				additionalFields.Add(new FieldDescriptor
				{
					Name = polygonIdFieldNameParameter.Value,
					Alias = polygonIdFieldNameParameter.DisplayName,
				});
			}

			ParameterValidator.ValidateFieldDescriptors(result, partIdFieldNameParameter, outputFeaturesParameter, additionalFields, true);
		}

		/// <summary>
		/// Public copies of the parameter key strings, so code outside the tool can address
		/// parameters by the same names.
		/// </summary>
		public static class ParameterNames
		{
			public const string InputFeatures = "in_features";
			public const string OutputFeatures = "out_feature_class";
			public const string WidthFieldName = "width_field_name";
			public const string PolygonIdFieldName = "polygon_id_field_name";
			public const string PartIdFieldName = "part_id_field_name";
		}

		/// <summary>Name of the field that will store the Width result.</summary>
		[CustomizableProperty("WIDTH", IsHidden = true)]
		public string WidthField { get; private set; }
		/// <summary>Name of the field to optionally store the identifier of the Source polygon.</summary>
		[CustomizableProperty("ORIG_OID", IsHidden = true)]
		public string PolygonIdField { get; private set; }
		/// <summary>Name of the field to optionally store the identifier of the part.</summary>
		[CustomizableProperty("PART_ID", IsHidden = true)]
		public string PartIdField { get; private set; }

		#endregion
	}

	#endregion
}
