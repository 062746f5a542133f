/*
 * Sets up and runs a tool that takes point or multipoint features together with a polygon
 * constraint layer and writes a polygon feature class through a SpatialEditJob.
 * ConstructParameters builds four parameters and links them as hosts, so the output and the ID
 * field follow the inputs. Validation is routed by parameter name. Execute reads the parameters,
 * records statistics on the queued task and then hands a SourceOptions to the job.
 * SaveParametersState and LoadParametersState copy the optional ID field choice to and from the
 * IdField property.
 */
using System;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Properties;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Tools.ConstrainedThiessenPolygons
{
	[Customizable(CustomizableAttribute.CustomizationGroup.Components)]
	public sealed class ConstrainedThiessenPolygonsTool : ToolBase
	{
		#region Fields

		public const string ToolNameToGenerateDefaultPath = "ConstrainedThiessenPolygons";

		/// <summary>
		/// Written by SaveParametersState and read by LoadParametersState. It stays null until the
		/// first save, and LoadParametersState handles that case through null-conditional access.
		/// </summary>
		[CustomizableProperty(null, IsHidden = true)]
		public IdField IdField { get; private set; }

		#endregion

		#region Method Overrides

		/// <summary>
		/// These keys name each parameter in ConstructParameters and also index Parameters
		/// everywhere else, so Validate's string comparisons only work while both uses agree.
		/// </summary>
		public static class ParameterNames
		{
			public const string InputFeatures = "in_features";
			public const string InputConstrainFeatures = "overlay_features";
			public const string OutputFeatureClass = "out_feature_class";
			public const string IdFieldName = "id_field_name";
		}

		/// <summary>
		/// Each access casts again, so an entry of another type under the key throws
		/// InvalidCastException.
		/// </summary>
		public SourceItemList InputFeaturesParameter => (SourceItemList)Parameters[ParameterNames.InputFeatures];
		public SourceItemList InputConstrainFeatureLayerParameter => (SourceItemList)Parameters[ParameterNames.InputConstrainFeatures];

		public OutputFeatureClassParameter OutputFeatureClassParameter => (OutputFeatureClassParameter)Parameters[ParameterNames.OutputFeatureClass];
		public FieldParameter IdFieldParameter => (FieldParameter)Parameters[ParameterNames.IdFieldName];

		public override IParameterCollection ConstructParameters()
		{
			//input field parameters
			SourceItemList inputLayerParameter, inputLinesLayerParameter;
			OutputFeatureClassParameter outputDatasetParameter;
			FieldParameter idFieldParameter;

			//input layer to retrieve the fields descriptions from
			inputLayerParameter = new SourceItemList(
				Name,
				ParameterNames.InputFeatures,
				new DatasetOptions { DatasetType = XtDatasetType.FeatureClass, GeometryTypes = new[] { GeometryType.Point, GeometryType.Multipoint } },
				ParameterType.Required,
				false
			);

			//constrained layer to retrieve the fields descriptions from
			inputLinesLayerParameter = new SourceItemList(
				Name,
				ParameterNames.InputConstrainFeatures,
				new DatasetOptions { DatasetType = XtDatasetType.FeatureClass, GeometryTypes = new[] { GeometryType.Polygon } },
				ParameterType.Required,
				false
			);

			//output parameters
			outputDatasetParameter = new OutputFeatureClassParameter(
				Name,
				ParameterNames.OutputFeatureClass,
				ParameterType.Required
			);
			outputDatasetParameter.Geometry = GeometryType.Polygon; //must be a polygon feature class type

			// Both inputs are hosts of the output, but UpdateOutputFeatureClass, attached next,
			// passes only InputFeaturesParameter to the dispatch.
			outputDatasetParameter.AddHostParameter(inputLayerParameter);
			outputDatasetParameter.AddHostParameter(inputLinesLayerParameter);
			outputDatasetParameter.AddUpdateHandler(UpdateOutputFeatureClass);

			idFieldParameter = new FieldParameter(Name, ParameterNames.IdFieldName, ParameterType.Optional, ParameterDirection.Input);

			// Its hosts are the point input and the output, the same pair that
			// ValidateFeatureFields receives in Validate.
			idFieldParameter.AddHostParameter(inputLayerParameter);
			idFieldParameter.AddHostParameter(outputDatasetParameter);

			return new NamedItemCollection {
				inputLayerParameter,
				inputLinesLayerParameter,
				outputDatasetParameter,
				idFieldParameter
			};
		}

		/// <summary>
		/// Names other than the three handled here, such as the constraint features, get no extra
		/// check. The input scan runs only when the log holds no high-severity error and no
		/// warnings.
		/// </summary>
		private async Task<IMessageLog> Validate(IMessageLog result, IParameter param)
		{
			var name = param.Name;
			if (name == ParameterNames.InputFeatures)
			{
				if (!result.HasError(ErrorSeverity.High) && !result.HasWarnings)
					result.AddError(await ValidateInputDataset(), ErrorSeverity.Unspecified);
			}
			else if (name == ParameterNames.OutputFeatureClass)
				result.AddError(await ValidateOutputDataset(), ErrorSeverity.Unspecified);
			else if (name == ParameterNames.IdFieldName)
				ParameterValidator.ValidateFeatureFields(result, (FieldParameter)param, (IDataSourceCollection2)Parameters[ParameterNames.InputFeatures], (IDatasetSource)Parameters[ParameterNames.OutputFeatureClass], null, true);

			return result;
		}

		protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
		{
			return await Validate(result, param);
		}

		/// <summary>
		/// Reads from the parameters argument rather than the Parameters property. A selection is
		/// used only when the flag is set and a selection actually exists; a set flag with an empty
		/// selection yields false.
		/// </summary>
		public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
		{
			var inputLayerParameter = (SourceItemList)parameters[ParameterNames.InputFeatures];
			var inputSource = inputLayerParameter.FirstEntry;
			var useSelection = inputLayerParameter.UseSelection && await inputLayerParameter.HasSelection.GetValueAsync();

			var inputLinesLayerParameter = (SourceItemList)parameters[ParameterNames.InputConstrainFeatures];
			// Only the first entry of each list is used.
			var clipSource = inputLinesLayerParameter.FirstEntry;
			var useSelectionLines = inputLinesLayerParameter.UseSelection && await inputLinesLayerParameter.HasSelection.GetValueAsync();

			var outputFeatureClassParameter = (OutputFeatureClassParameter)parameters[ParameterNames.OutputFeatureClass];
			var outPath = outputFeatureClassParameter.Location;
			var outName = outputFeatureClassParameter.DatasetName;
			var outWS = outputFeatureClassParameter.Workspace;

			// Statistics are set on the queued task. Only the point input and the output are
			// recorded, not the constraint layer.
			await QueuedTask.Run(
				() => {
					//update the field descriptions with any modified user selections before executing the tool
					ParameterStatistics.SetInputDatastoreType(inputLayerParameter, Name);
					ParameterStatistics.SetInputRowsCount(inputLayerParameter, Name, useSelection);

					ParameterStatistics.SetOutputDatastoreType(outputFeatureClassParameter, Name);
				}
			);

			var idFieldParameter = (FieldParameter)parameters[ParameterNames.IdFieldName];
			var idField = idFieldParameter.Value;
			// Requires both the enabled flag and a non-blank name. For example, enabled with "  "
			// gives false, and disabled with "ID" also gives false.
			var addIdField = idFieldParameter.Enabled && !string.IsNullOrWhiteSpace(idField);

			StatisticsManager.SetValue(Name, StatisticsPropertyType.AddInputIdField, addIdField);

			// The constraint layer goes into Target, and its selection flag goes into IsActive.
			// SourceIdFieldName receives the raw value even when AddSourceIdField is false.
			var sourceOptions = new SourceOptions
			{
				FeatureSource = inputSource.ToFeatureSource(),
				UseSelection = useSelection,
				Target = clipSource.ToFeatureSource(),
				IsActive = useSelectionLines,
				Name = outName,
				FeatureDatasetName = outputFeatureClassParameter.FeatureDatasetName,
				WorkspacePath = outWS,
				AddSourceIdField = addIdField,
				SourceIdFieldName = idField
			};
			// trackCancel is passed through as given and may be null by default.
			await new SpatialEditJob(sourceOptions).ExecuteAsync(trackCancel);
		}

		public override void SaveParametersState()
		{
			// The base state is saved first, then the ID field is stored on top of it.
			base.SaveParametersState();

			// Save the settings ID field parameter
			var idFieldParameter = (FieldParameter)Parameters[ParameterNames.IdFieldName];
			// The holder is created on the first save and reused afterwards.
			IdField ??= new IdField();
			IdField.Add = idFieldParameter.Enabled;
			IdField.FieldName = idFieldParameter.Value;
		}

		public override void LoadParametersState()
		{
			base.LoadParametersState();
			var idFieldParameter = (FieldParameter)Parameters[ParameterNames.IdFieldName];
			// With no saved state, Value becomes null and Enabled becomes false.
			idFieldParameter.Value = IdField?.FieldName;
			idFieldParameter.Enabled = IdField?.Add == true;
		}

		#endregion

		private Task UpdateOutputFeatureClass()
		{
			return LayerSourceHelpers.DispatchAsync("", OutputFeatureClassParameter, InputFeaturesParameter, false, false);
		}

		/// <summary>
		/// An empty, missing or failed source returns an empty string, which leaves those cases to
		/// other checks. A source that is not an IFieldSource returns the invalid-type message.
		/// </summary>
		private async Task<string> ValidateInputDataset()
		{
			if (InputFeaturesParameter.IsEmpty2)
				return string.Empty;

			var p = InputFeaturesParameter;
			var dataSource = p.FirstEntry;
			if (dataSource == null || dataSource is FailedDataSource)
				return string.Empty;

			if (!(dataSource is IFieldSource))
				return Properties.Resources.InvalidInputTypeMsg;

			var useSelection = p.UseSelection && await p.HasSelection.GetValueAsync();

			//we need to check for rows with a valid geometry only
			var source = dataSource.ToSource();
			// A source with no table returns NoSelectedInputMsg before any cursor is opened.
			if (source.GetTable() == null)
				return Properties.Resources.NoSelectedInputMsg;

			return await QueuedTask.Run(
				() => {
					long rowCount = 0;
					var query = new FeatureQuery { Source = source, UseSelection = useSelection };
					// A null cursor returns the invalid-type message. The out row count is not
					// read afterwards.
					var rowCursor = query.OpenCursor(null, out rowCount);
					if (rowCursor == null)
						return Properties.Resources.InvalidInputTypeMsg;

					// Counts points seen so far. The loop stops once the count reaches 2, or at
					// the first row that is not a Feature.
					var moreThanOneUniqueValue = 0;
					using (rowCursor)
					{
						while (rowCursor.MoveNext())
						{
							if (!(rowCursor.Current is Feature feature))
								break;

							if (moreThanOneUniqueValue >= 2)
								break;

							// An exception while reading a shape is swallowed, so that row adds
							// nothing to the count.
							try
							{
								var shape = feature.GetShape();
								if (!shape.IsNullOrEmpty())
								{
									// A point adds 1, while a multipoint adds its PointCount. For
									// example, a first row holding a 3-point multipoint brings the
									// count to 3, and the next iteration breaks.
									if (shape.GeometryType != ArcGIS.Core.Geometry.GeometryType.Multipoint)
										moreThanOneUniqueValue++;
									else
										moreThanOneUniqueValue += shape.PointCount;
								}
							}
							catch
							{
							}
						}
					}
					return string.Empty;
				}
			);
		}

		private async Task<string> ValidateOutputDataset()
		{
			var inputFeaturesParameter = InputFeaturesParameter;
			var inputConstrainParameter = InputConstrainFeatureLayerParameter;

			//input and output workspace must be the same
			if (!await IsInSameWorkspaceAsync(inputFeaturesParameter, OutputFeatureClassParameter) || !await IsInSameWorkspaceAsync(inputConstrainParameter, OutputFeatureClassParameter))
				return Properties.Resources.OutputMustBeInSameWorkspace;

			return string.Empty;
		}

		/// <summary>
		/// Whether the input's dataset lies in the output's workspace (true while either is unknown).
		/// </summary>
		private static async Task<bool> IsInSameWorkspaceAsync(SourceItemList input, OutputFeatureClassParameter output)
		{
			var source = input.FirstEntry?.ToSource();
			if (source == null || string.IsNullOrEmpty(output.Workspace))
				return true;

			// GetFullPath runs on the queued task, and an empty path counts as a match.
			string path = await QueuedTask.Run(source.GetFullPath);
			// Trailing separators are trimmed from the workspace before a case-insensitive prefix
			// test. For example, workspace "C:\data\a.gdb\" becomes "C:\data\a.gdb", which
			// "c:\DATA\a.gdb\pts" starts with.
			return string.IsNullOrEmpty(path) || path.StartsWith(output.Workspace.TrimEnd('\\', '/'), StringComparison.OrdinalIgnoreCase);
		}
	}
}
