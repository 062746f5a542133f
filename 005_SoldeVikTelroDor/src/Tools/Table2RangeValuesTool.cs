using System;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Tools.History;

namespace SoldeVik.TelroDor.Tools
{
	internal sealed class Table2RangeValuesTool : ToolBase
	{
		readonly Internal.RangeDomainImpl _domain;

		#region Constructors

		public Table2RangeValuesTool() { }

		public Table2RangeValuesTool(Internal.RangeDomainImpl domain) { _domain = domain; }

		#endregion

		public override bool AddToHistory => false;

		public override Internal.IParameterCollection ConstructParameters()
		{
			var options = new Internal.DatasetOptions();
			options.DatasetTypes = XtDatasetType.FeatureClass | XtDatasetType.Table;
			var input = Internal.ParameterHelpers.CreateInputDatasetParameter(
				Name,
				ParameterNames.InputTable,
				options,
				Parameters.ParameterType.Required,
				false);
			var target = Internal.ParameterHelpers.CreateFieldParameter(
				Name,
				ParameterNames.ValueField,
				Parameters.ParameterType.Required,
				Parameters.ParameterDirection.Input);

			target.Filter = Internal.ParameterHelpers.CreateFieldTypeFilter(_domain.FieldType);
			target.SetDependencies(input);
			var @params = new Internal.NamedItemCollection();
			@params.Add(input);
			@params.Add(target);
			return @params;
		}

		protected override Task<Internal.IMessageLog> ValidateParameterInternal(Internal.IMessageLog result, Internal.IParameter param)
		{
			var name = Internal.ParameterHelpers.Name(param);

			if (name == ParameterNames.InputTable)
			{
				if (Internal.ParameterHelpers.HasError(param))
					return Task.FromResult(result);

				var de = ParameterUtils.GetValue((Internal.SourceItemList)param) as Internal.IFieldSource;
				if (de == null)
					return Task.FromResult(result);

				var fields = de.Fields;
				if (fields == null ||
					fields.Length == 0)
				{
					result.AddError(ToolMessages.NoSuitableFields, Internal.ErrorSeverity.High);
					return Task.FromResult(result);
				}
				if (fields.Any(x => DomainUtils.RangeFieldTypes.Contains(x.FieldType)))
					return Task.FromResult(result);

				result.AddError(ToolMessages.NoSuitableFields, Internal.ErrorSeverity.High);
			}
			else if (name == ParameterNames.ValueField)
			{
				ParameterUtils.ValidateFieldParameter(result,
								(Internal.FieldSelector)param,
								(Internal.SourceItemList)ToolParameters[ParameterNames.InputTable],
								DomainUtils.RangeFieldTypes);
			}

			return Task.FromResult(result);
		}

		public override async Task Execute(Internal.IParameterCollection parameters, ICancelTracker trackCancel = null, Internal.OptionSet options = null, IToolMessages messages = null)
		{
			var inputDataSourceParameter = parameters[ParameterNames.InputTable] as Internal.SourceItemList;
			var useSelection = Internal.ParameterHelpers.HasData(inputDataSourceParameter)
				&& await Internal.ParameterHelpers.HasSelectionAsync(inputDataSourceParameter);

			Internal.IDataSource dataSource = ParameterUtils.GetValue(inputDataSourceParameter);
			var target = parameters[ParameterNames.ValueField] as Internal.FieldSelector;
			var valueField = target.SelectedField;

			await QueuedTask.Run(() =>
			{
				Internal.ParameterHelpers.PrepareDataSource(inputDataSourceParameter, Name);
				UpdateRangeDomain(
					_domain,
					DatasetUtils.GetRowSource(dataSource),
					valueField,
					useSelection,
					trackCancel);
			});
		}

		internal static void UpdateRangeDomain(Internal.RangeDomainImpl domain,
							   Internal.DataSource rowSource,
							   Internal.IFieldDefinition valueField,
							   bool useSelection = false,
							   ICancelTracker tracker = null)
		{
			if (rowSource == null)
				return;

			var ray = new QueryFilter() { SubFields = $"{valueField.Name}" };

			var query = new Internal.FeatureQuery();
			query.Source = rowSource;
			query.Filter = ray;
			query.UseSelection = useSelection;
			long rowCount = 0;
			using RowCursor cursor = query.OpenCursor(tracker, out rowCount);
			if (cursor is null)
				return;

			if (tracker is not null)
				tracker?.ThrowIfCancellationRequested();

			var fieldIndex = cursor.FindField(valueField.Name);

			object minValue = null;
			object maxValue = null;
			var comparer = domain.Comparer;

			while (cursor.MoveNext())
			{
				if (tracker is not null)
					tracker?.ThrowIfCancellationRequested();

				var value = cursor.Current.GetOriginalValue(fieldIndex);
				if (null == value || DBNull.Value == value)
					continue;

				if (DomainUtils.TryConvert(domain, value, out object result1))
				{
					if (minValue == null || comparer.Compare(minValue, result1) > 0)
						minValue = result1;

					if (maxValue == null || comparer.Compare(maxValue, result1) < 0)
						maxValue = result1;
				}
			}

			minValue = minValue ?? domain.GetDefaultValue();
			maxValue = maxValue ?? domain.GetDefaultValue();

			domain.MinValue = minValue;
			domain.MaxValue = maxValue;
		}

		public static class ParameterNames
		{
			public const string InputTable = "in_table";
			public const string ValueField = "value_field";
		}
	}
}
