/*
 * Sets a range domain's minimum and maximum from the values of one field in a table or feature
 * class. ConstructParameters builds a required input-source parameter and a field selector hosted
 * on it, both filtered by the domain's field type. ValidateParameterInternal checks that the input
 * offers at least one matching field and passes field checks to Table2DomainTool. Execute reads
 * the parameters, then runs UpdateRangeDomain on the QueuedTask thread, which scans the field with
 * a cursor and writes the extremes to the domain.
 */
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

		/// <summary>
		/// Leaves _domain null, yet ConstructParameters, validation and Execute all dereference it,
		/// so this instance needs the domain constructor before those run.
		/// </summary>
		public Table2RangeValuesTool() { }

		public Table2RangeValuesTool(Internal.RangeDomainImpl domain) { _domain = domain; }

		#endregion

		public override bool AddToHistory => false;

		public override Internal.IParameterCollection ConstructParameters()
		{
			var options = new Internal.DatasetOptions();
			options.DatasetType = XtDatasetType.FeatureClass | XtDatasetType.Table;
			var input = new Internal.SourceItemList(
				Name,
				ParameterNames.InputTable,
				options,
				SoldeVik.TelroDor.Parameters.ParameterType.Required,
				false);
			var target = new Internal.FieldSelector(
				Name,
				ParameterNames.ValueField,
				SoldeVik.TelroDor.Parameters.ParameterType.Required,
				SoldeVik.TelroDor.Parameters.ParameterDirection.Input);

			// Only fields whose type is in the domain's filter list can be picked, and the
			// selector is hosted on the input parameter, so its choices come from that source.
			target.AddFilters(Internal.DomainFieldExtensions.GetFilters(_domain.FieldType));
			target.AddHostParameter(input);
			var @params = new Internal.NamedItemCollection();
			@params.Add(input);
			@params.Add(target);
			return @params;
		}

		protected override Task<Internal.IMessageLog> ValidateParameterInternal(Internal.IMessageLog result, Internal.IParameter param)
		{
			var name = param.Name;

			if (name == ParameterNames.InputTable)
			{
				// An input that already carries an error gets no further messages here.
				if (((Internal.ToolParameter2)param).HasError)
					return Task.FromResult(result);

				var de = ((Internal.SourceItemList)param).FirstEntry as Internal.IFieldSource;
				if (de == null)
					return Task.FromResult(result);

				var fields = de.Fields;
				if (fields == null ||
					fields.Length == 0)
				{
					result.AddError(Internal.Table2DomainMessages.NoSuitableField(), Internal.ErrorSeverity.High);
					return Task.FromResult(result);
				}
				// Passes as soon as any field matches the domain's types; otherwise it falls
				// through to the same error as an empty field list.
				if (fields.Any(x => Internal.DomainFieldExtensions.GetFilters(_domain.FieldType).Contains(x.FieldType)))
					return Task.FromResult(result);

				result.AddError(Internal.Table2DomainMessages.NoSuitableField(), Internal.ErrorSeverity.High);
			}
			else if (name == ParameterNames.ValueField)
			{
				Table2DomainTool.ValidateFieldParameter(result,
								(Internal.FieldSelector)param,
								(Internal.SourceItemList)Parameters[ParameterNames.InputTable],
								Internal.DomainFieldExtensions.GetFilters(_domain.FieldType).ToArray());
			}

			return Task.FromResult(result);
		}

		public override async Task Execute(Internal.IParameterCollection parameters, ICancelTracker trackCancel = null, Internal.OptionSet options = null, IToolMessages messages = null)
		{
			var inputDataSourceParameter = parameters[ParameterNames.InputTable] as Internal.SourceItemList;
			// The selection is used only for a non-empty input that reports one; the short-circuit
			// skips awaiting HasSelection when the input is empty.
			var useSelection = !inputDataSourceParameter.IsEmpty2
				&& await inputDataSourceParameter.HasSelection.GetValueAsync();

			Internal.IDataSource dataSource = inputDataSourceParameter.FirstEntry;
			var target = parameters[ParameterNames.ValueField] as Internal.FieldSelector;
			var valueField = target.SelectedField;

			// Cursor and geodatabase access in ArcGIS Pro must run on the QueuedTask worker
			// thread.
			await QueuedTask.Run(() =>
			{
				Statistics.ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, Name);
				UpdateRangeDomain(
					_domain,
					Internal.SourceExtensions.ToSource(dataSource),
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

			// Restricting SubFields to the value field keeps each fetched row down to that one
			// column.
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

				// Null and DBNull values are skipped, and values that TryConvertValue rejects are
				// ignored too, so neither affects the range.
				var value = cursor.Current.GetOriginalValue(fieldIndex);
				if (null == value || DBNull.Value == value)
					continue;

				if (domain.TryConvertValue(value, out object result1))
				{
					// The first converted value sets both bounds; for values 5, 2, 9 the minimum
					// goes 5 then 2 and the maximum goes 5 then 9.
					if (minValue == null || comparer.Compare(minValue, result1) > 0)
						minValue = result1;

					if (maxValue == null || comparer.Compare(maxValue, result1) < 0)
						maxValue = result1;
				}
			}

			// When no row yields a convertible value, both bounds fall back to the domain's
			// default value.
			minValue = minValue ?? domain.GetDefaultValue();
			maxValue = maxValue ?? domain.GetDefaultValue();

			domain.MinValue = minValue;
			domain.MaxValue = maxValue;
		}

		/// <summary>
		/// These names are the keys used to look parameters up in the collection during validation
		/// and Execute.
		/// </summary>
		public static class ParameterNames
		{
			public const string InputTable = "in_table";
			public const string ValueField = "value_field";
		}
	}
}
