/*
 * Turns a polygon feature class into a polyline feature class by passing the chosen inputs to
 * SplitAdjacentPolylinesTool. ConstructParameters builds four parameters: input polygons, output
 * polylines, split method and an optional id field. The output and id field parameters are tied to
 * host parameters and update handlers so they react to changes in the others.
 * ValidateParameterInternal checks output compatibility and the id field. Execute reads the
 * parameter values, records statistics and runs the split. SaveParametersState and
 * LoadParametersState copy the split method and id field choice between the parameters and the
 * customizable properties.
 */
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Tools.Statistics;
using System;

namespace SoldeVik.TelroDor.Tools.PolygonsToPolylines
{
	[Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
	public sealed class PolygonsToPolylinesTool : SoldeVik.TelroDor.Tools.ToolBase
	{
		/// <summary>
		/// Fixed left and right FID field names passed on every run, since no parameter exposes
		/// them.
		/// </summary>
		const string DefaultLeftFidFieldName = "LEFT_FID";
		const string DefaultRightFidFieldName = "RIGHT_FID";

		public static class ParameterNames
		{
			public const string InputFeatures = "in_features";
			public const string OutputFeatureClass = "out_feature_class";
			public const string SplitMethod = "method";
			public const string IdField = "id_field_name";
		}

		public const string ToolNameToGenerateDefaultPath = "PolygonsToPolylines";

		/// <summary>
		/// Holds the split method between sessions: SaveParametersState writes it and
		/// LoadParametersState pushes it back into the parameter.
		/// </summary>
		[CustomizableProperty(typeof(SplitAdjacentPolylinesMethod), 0)]
		public SplitAdjacentPolylinesMethod SplitAdjacentPolylinesMethod { get; set; }
		/// <summary>
		/// Stays null until the first SaveParametersState, and LoadParametersState leaves the id
		/// field parameter untouched while it is null.
		/// </summary>
		[CustomizableProperty(null)]
		public IdField IdField { get; private set; }

		public override IParameterCollection ConstructParameters()
		{
			var inputOptions = new DatasetOptions
			{
				DatasetType = XtDatasetType.FeatureClass,
				GeometryTypes = new[] { GeometryType.Polygon },
			};

			var pInputFC = new SourceItemList(Name,
				ParameterNames.InputFeatures,
				inputOptions,
				ParameterType.Required,
				false);

			var pOutputFC = new OutputFeatureClassParameter(Name,
				ParameterNames.OutputFeatureClass,
				ParameterType.Required)
			{
				Geometry = GeometryType.Polyline,
			};

			pOutputFC.AddHostParameter(pInputFC);
			// UpdateOutputFeatureClass fills the output from the input parameter through
			// LayerSourceHelpers.DispatchAsync.
			pOutputFC.AddUpdateHandler(UpdateOutputFeatureClass);

			// parameter for method to split adjacent polylines
			var pSplitMethod = new EnumValueParameter<SplitAdjacentPolylinesMethod>(Name,
				ParameterNames.SplitMethod,
				ParameterType.Required,
				ParameterDirection.Input,
				null)
			{
				Value = SplitAdjacentPolylinesMethod.NONE
			};

			// parameter for naming of optional id field
			var pIdField = new FieldParameter(Name,
				ParameterNames.IdField,
				ParameterType.Optional,
				ParameterDirection.Input)
			{
				AddField = IdField.Add
			};
			pIdField.AddHostParameter(pInputFC);
			pIdField.AddHostParameter(pOutputFC);
			// The split method is a host so that UpdateIdField can run when it changes and disable
			// the id field for CREATE_ONE.
			pIdField.AddHostParameter(pSplitMethod);
			pIdField.AddUpdateHandler(UpdateIdField);

			// return all input parameters
			var parameters = new NamedItemCollection();
			parameters.Add(pInputFC);
			parameters.Add(pOutputFC);
			parameters.Add(pSplitMethod);
			parameters.Add(pIdField);
			return parameters;
		}

		protected override async Task<IMessageLog> ValidateParameterInternal(
			IMessageLog result,
			IParameter param)
		{
			// Yields first so the rest of the method runs as a continuation rather than
			// synchronously inside the caller.
			await Task.Yield();
			string name = param.Name;
			if (name == ParameterNames.OutputFeatureClass)
			{
				if (!await LayerSourceHelpers.AreSourcesCompatibleAsync(Parameters[ParameterNames.InputFeatures], param))
					result.AddError(ToolMessages.GetOutputValidationMessage(), ErrorSeverity.High);
			}
			else if (name == ParameterNames.IdField)
			{
				ParameterValidator.ValidateOidFields(result,
					(FieldParameter)param,
					(IDataSourceCollection2)Parameters[ParameterNames.InputFeatures],
					(IDatasetSource)Parameters[ParameterNames.OutputFeatureClass],
					null,
					true);
			}
			return result;
		}

		public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
		{
			var inputDataSourceParameter = (SourceItemList)parameters[ParameterNames.InputFeatures];
			IDataSource dataSource = inputDataSourceParameter.FirstEntry;

			// The selection is used only when an enabled option set or the parameter's own flag
			// asks for it and the input actually has a selection. For example, UseSelection true
			// with no selected rows gives false.
			bool useSelection = ((options != null && options.Enabled) || inputDataSourceParameter.UseSelection)
				&& await inputDataSourceParameter.HasSelection.GetValueAsync();

			var outputFeatureClassParameter = (OutputFeatureClassParameter)parameters[ParameterNames.OutputFeatureClass];

			// The statistics calls run inside QueuedTask.Run, the ArcGIS Pro worker thread, rather
			// than on the calling thread.
			await QueuedTask.Run(() =>
			{
				ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, Name);
				ParameterStatistics.SetInputRowsCount(inputDataSourceParameter, Name, useSelection);
				ParameterStatistics.SetOutputDatastoreType(outputFeatureClassParameter, Name);
			});

			string outputWorkspace = outputFeatureClassParameter.Workspace;
			string outputFeatureDataset = outputFeatureClassParameter.FeatureDatasetName;
			string outputName = outputFeatureClassParameter.DatasetName;

			var methodParameter = (EnumValueParameter<SplitAdjacentPolylinesMethod>)parameters[ParameterNames.SplitMethod];
			SplitAdjacentPolylinesMethod method = methodParameter.Value;
			ParameterStatistics.SetEnumValue<SplitAdjacentPolylinesMethod>(methodParameter, Name, StatisticsPropertyType.SplitAdjacentPolylinesMethod);

			var idFieldParameter = (FieldParameter)parameters[ParameterNames.IdField];
			string idFieldName = idFieldParameter.Value;

			// addIdField only feeds statistics. writeIdField also excludes CREATE_ONE. For
			// example, CREATE_ONE with AddField true and a name of "SRC" gives addIdField true but
			// writeIdField false, so no source id field is requested.
			bool addIdField = idFieldParameter.AddField && !string.IsNullOrEmpty(idFieldName);
			StatisticsManager.SetValue(Name, StatisticsPropertyType.AddInputIdField, addIdField);

			bool writeIdField = method != SplitAdjacentPolylinesMethod.CREATE_ONE
				&& idFieldParameter.AddField
				&& !string.IsNullOrEmpty(idFieldName);

			FeatureSource inputFeatureSource = dataSource.ToFeatureSource();

			var splitTool = new SplitAdjacentPolylinesTool(new SplitToolSettings
			{
				FeatureSource = inputFeatureSource,
				UseSelection = useSelection,
				WorkspacePath = outputWorkspace,
				FeatureDatasetName = outputFeatureDataset,
				Name = outputName,
				SplitMethod = method,
				AddSourceIdField = writeIdField,
				SourceIdFieldName = idFieldName,
				LeftFidFieldName = DefaultLeftFidFieldName,
				RightFidFieldName = DefaultRightFidFieldName,
			});

			await splitTool.ExecuteAsync(trackCancel);
		}

		public override void SaveParametersState()
		{
			base.SaveParametersState();

			var pSplitMethod = (EnumValueParameter<SplitAdjacentPolylinesMethod>)Parameters[ParameterNames.SplitMethod];
			SplitAdjacentPolylinesMethod = pSplitMethod.Value;

			// Created on the first save so there is an object to hold the id field choice.
			if (IdField == null)
				IdField = new IdField();

			var pIdField = (FieldParameter)Parameters[ParameterNames.IdField];
			IdField.Add = pIdField.AddField;
			IdField.FieldName = pIdField.Value;
		}

		public override void LoadParametersState()
		{
			base.LoadParametersState();

			((EnumValueParameter<SplitAdjacentPolylinesMethod>)Parameters[ParameterNames.SplitMethod]).Value = SplitAdjacentPolylinesMethod;

			if (IdField != null)
			{
				var pIdField = (FieldParameter)Parameters[ParameterNames.IdField];
				pIdField.AddField = IdField.Add;
				pIdField.Value = IdField.FieldName;
			}
		}

		private Task UpdateOutputFeatureClass()
		{
			var p = Parameters[ParameterNames.InputFeatures];
			var pOutput = Parameters[ParameterNames.OutputFeatureClass];
			return LayerSourceHelpers.DispatchAsync(Name,
				pOutput,
				p,
				false,
				false);
		}

		private async Task UpdateIdField()
		{
			await Task.Yield();

			var p = (FieldParameter)Parameters[ParameterNames.IdField];
			var pSplitMethod = (EnumValueParameter<SplitAdjacentPolylinesMethod>)Parameters[ParameterNames.SplitMethod];
			// Any method other than CREATE_ONE only re-enables the field and keeps its values.
			// CREATE_ONE clears AddField and the name, so switching back later does not restore
			// the earlier choice.
			if (pSplitMethod.Value != SplitAdjacentPolylinesMethod.CREATE_ONE)
			{
				p.Enabled = true;
				return;
			}

			p.AddField = false;
			p.Value = string.Empty;
			p.Enabled = false;
		}
	}
}
