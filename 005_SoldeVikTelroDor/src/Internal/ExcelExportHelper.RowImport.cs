/*
 * Adapts a layer's display table for reading fields and selections, and writes edited Excel table
 * rows back into a geodatabase table. DisplayTableAdapter resolves the source table once in its
 * constructor and caches its name and definition, which FindField uses to map possibly
 * table-qualified column names to field indexes. ExportContext.ImportRows walks the pending
 * worksheet row indexes, reads each row's key cell and mapped value cells, and either updates the
 * row whose object id is in the key cell or creates a new one. The small sealed classes each hold
 * one captured value and expose a single predicate or selector. The two structs hold the state of
 * the async load and open-workbook steps.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Mapping;
using Microsoft.Office.Interop.Excel;
using SoldeVik.TelroDor.Core;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace SoldeVik.TelroDor.Internal
{
internal sealed partial class ExcelExportHelper
{
	internal partial class DisplayTableAdapter
	{
		/// <summary>
		/// Captures the display table, the resolved table, its name and its definition once, so
		/// later FindField calls reuse the cached definition instead of querying the table again.
		/// </summary>
		public DisplayTableAdapter(IDisplayTable displayTable)
		{
			this.displayTable = displayTable;
			Table sourceTable = displayTable.GetTable();
			this.table = MapTableResolver.drqy(sourceTable);
			// isSpatial is true only when the source table is a joined table with a non-null join;
			// any exception during that check yields false.
			this.isSpatial = DisplayTableAdapter.HasValidDefinition(sourceTable);
			this.tableName = this.table.GetName();
			this.tableDefinition = this.table.GetDefinition();
		}

		public Table Table
		{
			get
			{
				return this.table;
			}
		}

		public List<Field> GetFields()
		{
			return Enumerable.ToList<Field>(this.table.GetFields());
		}

		/// <summary>
		/// For a joined table, names must start with the table name, case-insensitively, or -1 is
		/// returned. For example, with table "Parcels", "Parcels.OWNER" becomes "OWNER" before the
		/// lookup, while "Roads.OWNER" gives -1.
		/// </summary>
		public int FindField(string fieldName)
		{
			if (this.isSpatial)
			{
				if (!fieldName.StartsWith(this.tableName, StringComparison.OrdinalIgnoreCase))
				{
					return -1;
				}
				fieldName = fieldName.Substring(this.tableName.Length).TrimStart('.');
			}
			TableDefinition definition = this.tableDefinition;
			return definition.FindField(fieldName);
		}

		/// <summary>
		/// A supplied filter is modified in place, and any definition query from the display table
		/// replaces its WhereClause rather than being combined with it.
		/// </summary>
		public Selection GetSelectionSet(SelectionType selectionType, SelectionOption selectionOption, QueryFilter queryFilter = null)
		{
			if (queryFilter == null)
			{
				queryFilter = new QueryFilter();
			}
			// A display table that does not expose definition queries leaves the filter's
			// WhereClause as it was passed in.
			ITableDefinitionQueries definitionQueries = this.displayTable as ITableDefinitionQueries;
			if (definitionQueries != null)
			{
				queryFilter.WhereClause = definitionQueries.DefinitionQuery;
			}
			return this.table.Select(queryFilter, selectionType, selectionOption);
		}

		/// <summary>
		/// Any exception from IsJoinedTable or GetJoin makes the result false instead of reaching
		/// the constructor.
		/// </summary>
		private static bool HasValidDefinition(Table table)
		{
			bool flag4;
			try
			{
				bool flag;
				if (table.IsJoinedTable())
				{
					flag = true;
				}
				else
				{
					flag = false;
				}
				flag4 = (flag && table.GetJoin() != null);
			}
			catch
			{
				flag4 = false;
			}
			return flag4;
		}
	}

	[Serializable]
	internal sealed class ColumnPredicates
	{
		internal string GetWorksheetText(Worksheet worksheet)
		{
			return worksheet.Name;
		}

		/// <summary>
		/// Holds for every field type except object id and geometry, so those two kinds are the
		/// ones filtered out.
		/// </summary>
		internal bool IsVisibleNonEmpty(IFieldDefinition field)
		{
			return field.FieldType != SoldeVik.TelroDor.Objects.Data.FieldType.OID && field.FieldType != SoldeVik.TelroDor.Objects.Data.FieldType.Geometry;
		}

		internal string GetRowText(IFieldDefinition field)
		{
			return field.Name;
		}

		/// <summary>
		/// Used by ImportRows to decide whether every mapped cell of a row is empty.
		/// </summary>
		internal bool IsNull(object value)
		{
			return value == null;
		}

		internal string GetCellText(IFieldDefinition field)
		{
			return field.Name;
		}

		public static readonly ExcelExportHelper.ColumnPredicates Default = new ExcelExportHelper.ColumnPredicates();

		public static Func<Worksheet, string> WorksheetTextSelector;

		public static Func<IFieldDefinition, bool> FftFilter;

		public static Func<IFieldDefinition, string> FftTextSelector;

		public static Func<object, bool> NullPredicate;

		public static Func<IFieldDefinition, bool> FftVisibilityPredicate;

		public static Func<IFieldDefinition, string> FftNameSelector;
	}

	internal sealed class ExportContext
	{
		/// <summary>
		/// Must run inside an edit operation, because each stored row is passed to
		/// editContext.Invalidate. Cancellation is checked before any work starts and again before
		/// each row.
		/// </summary>
		internal void ImportRows(EditOperation.IEditContext editContext)
		{
			this.cancelTracker.ThrowIfCancellationRequested();
			bool isFeatureClass = false;
			string shapeFieldName = null;
			Geometry emptyShape = null;
			// Only a feature class gets a shape field name and an empty geometry that matches its
			// shape type and spatial reference, and new rows receive that empty geometry.
			FeatureClass featureClass = this.table as FeatureClass;
			if (featureClass != null)
			{
				isFeatureClass = true;
				shapeFieldName = featureClass.GetDefinition().GetShapeField();
				emptyShape = GeometryExportExtensions.CreateEmptyGeometry(featureClass.GetDefinition().GetShapeType(), featureClass.GetDefinition().GetSpatialReference());
			}
			// With no table entry, or no pending indexes, the set is empty and the loop does
			// nothing. The copy is taken so the loop does not enumerate the entry's own set.
			HashSet<int> hashSet = (this.objectIds != null) ? new HashSet<int>(this.objectIds.PendingRowIndexes ?? new HashSet<int>()) : new HashSet<int>();
			// The progress range equals the pending row count, so with 3 pending rows the messages
			// read "Row 1 of 3" up to "Row 3 of 3".
			this.cancelTracker.MaxRange = hashSet.Count;
			int objectId = 0;
			// One row buffer is shared by every row created in this call, so the shape value is
			// set again before each CreateRow.
			using (RowBuffer rowBuffer = this.table.CreateRowBuffer())
			{
				// When the entry has no object id list, selectedIds stays null and any existing
				// row found by its key may be updated.
				HashSet<long> selectedIds = null;
				if (this.objectIds != null && this.objectIds.ObjectIds != null)
				{
					selectedIds = Enumerable.ToHashSet<long>(this.objectIds.ObjectIds);
				}
				foreach (int rowIndex in hashSet)
				{
					this.cancelTracker.ThrowIfCancellationRequested();
					this.cancelTracker.Step();
					try
					{
						// The stored index is shifted down by one before it is used as the
						// ListRows index. The key cell comes from columnIndex and each mapped
						// column's value is stored under its target field index.
						ListRow listRow = this.listObject.ListRows[rowIndex - 1];
						Range keyCell = (Range)listRow.Range[Type.Missing, this.columnIndex];
						object keyValue = this.owner.comHelper.GetExpressionProperty<Range, object>(keyCell, (Range cell) => cell.Value2);
						Dictionary<int, object> values = new Dictionary<int, object>();
						foreach (int column in this.columnMap.Keys)
						{
							Range valueCell = (Range)listRow.Range[Type.Missing, column];
							object value = this.owner.comHelper.GetExpressionProperty<Range, object>(valueCell, (Range cell) => cell.Value2);
							int fieldIndex = this.columnMap[column];
							values.Add(fieldIndex, value);
						}
						// A row whose key cell and every mapped cell are null is skipped and
						// neither creates nor updates anything.
						if (keyValue == null && Enumerable.All<object>(values.Values, ExcelExportHelper.ColumnPredicates.Default.IsNull))
						{
							continue;
						}
						Row row;
						// A new row is created when the worksheet row was already processed, the
						// key does not parse as an object id, no table row has that id, or a
						// selection list exists and does not hold the id. In every other case the
						// existing row is updated.
						if (this.processedRows.Contains(listRow.Index) || !ExcelExportHelper.TryGetObjectId(keyValue, this.owner.comHelper, ref objectId) || (row = this.table.GetRow(objectId)) == null || (selectedIds != null && !selectedIds.Contains(objectId)))
						{
							if (isFeatureClass)
							{
								// Each new row gets a clone of the empty geometry, so every
								// created row has its own shape value.
								rowBuffer[shapeFieldName] = emptyShape.Clone();
							}
							row = this.table.CreateRow(rowBuffer);
							this.owner.LoadRowValues(row, values);
						}
						// Values are applied to updated and newly created rows alike, and then the
						// row is stored, invalidated for redraw and disposed.
						this.owner.ApplyDictionaryValues(row, this.fields, values);
						row.Store();
						editContext.Invalidate(row);
						row.Dispose();
					}
					catch (Exception ex)
					{
						SingletonHolder0275.LogException(ex);
					}
					finally
					{
						// The progress message is refreshed at most about once every 100
						// milliseconds, even when rows fail or are skipped.
						if ((DateTime.Now - this.lastProgressTime).TotalMilliseconds > 100.0)
						{
							this.cancelTracker.SetMessage($"{Properties.Resources.SavingEdits} (Row {this.cancelTracker.Position} of {this.cancelTracker.MaxRange}");
							this.lastProgressTime = DateTime.Now;
						}
					}
				}
			}
		}

		public ICancelTracker cancelTracker;

		public ExcelExportHelper.ExcelTableEntry objectIds;

		public ListObject listObject;

		public int columnIndex;

		public ExcelExportHelper owner;

		public Dictionary<int, int> columnMap;

		public List<Field> fields;

		public Table table;

		/// <summary>
		/// Worksheet row indexes that count as already handled, which makes them always import as
		/// new rows instead of updating.
		/// </summary>
		public HashSet<int> processedRows;

		public DateTime lastProgressTime;
	}

	/// <summary>
	/// Tests one subtype against the captured SubtypeCode.
	/// </summary>
	internal sealed class SubtypeMatcher
	{
		internal bool Matches(Subtype subtype)
		{
			return subtype.GetCode() == this.SubtypeCode;
		}

		public int SubtypeCode;
	}

	internal sealed class FieldValueBox
	{
		/// <summary>
		/// Compares the entry's string value, not its key, against Target by object.Equals.
		/// </summary>
		internal bool MatchesValue(KeyValuePair<object, string> entry)
		{
			return object.Equals(entry.Value, this.Target);
		}

		public object Target;
	}

	internal sealed class FieldIndexLookup
	{
		/// <summary>
		/// Looks up the field by its name in the captured data source.
		/// </summary>
		internal int GetIndex(IFieldDefinition field)
		{
			return this.lookup.FindField(field.Name);
		}

		public DataSource lookup;
	}

	internal sealed class ObjectEntryMatcher
	{
		/// <summary>
		/// Compares the entry's key against Target, the opposite side from FieldValueBox.
		/// </summary>
		internal bool MatchesEntry(KeyValuePair<object, string> entry)
		{
			return object.Equals(entry.Key, this.Target);
		}

		public object Target;
	}

	internal sealed class SheetNameState
	{
		/// <summary>
		/// Returns true when expectedText appears anywhere in the text, ignoring case.
		/// </summary>
		internal bool MatchesText(string text)
		{
			return text.IndexOf(this.expectedText, StringComparison.OrdinalIgnoreCase) >= 0;
		}

		public string expectedText;

		public Func<string, bool> matchPredicate;
	}

	[StructLayout(LayoutKind.Auto)]
	private partial struct AsyncLoadStateMachine
	{
		[DebuggerHidden]
		void SetStateMachine(IAsyncStateMachine stateMachine)
		{
			this.builder.SetStateMachine(stateMachine);
		}

		public int state;

		public AsyncTaskMethodBuilder builder;

		public ExcelExportHelper.ExportRequest context;

		public ICancelTracker cancelTracker;

		public ExcelExportHelper owner;

		private DataSource source;

		private List<long> objectIds;

		private Application excelApp;

		private bool isReady;

		private int rowIndex;

		private string sheetName;

		private object result;

		private int count;

		private TaskAwaiter awaiter;
	}

	[StructLayout(LayoutKind.Auto)]
	private struct AsyncOpenWorkbookStateMachine : IAsyncStateMachine
	{
		/// <summary>
		/// State 0 means it is resuming after the export task, -1 means running, and -2 means
		/// finished. Any exception is passed to the builder, so it faults the returned task.
		/// </summary>
		void IAsyncStateMachine.MoveNext()
		{
			int num = this.state;
			ExcelExportHelper helper = this.owner;
			try
			{
				TaskAwaiter taskAwaiter;
				if (num != 0)
				{
					Application runningApplication = ExcelExportHelper.GetRunningApplication();
					// A running Excel that is in edit mode stops the operation with a
					// ToolException before any workbook is touched.
					if (runningApplication != null && ExcelExportHelper.IsInEditMode(runningApplication))
					{
						throw new ToolException(Properties.Resources.ExcelIsInEditMode);
					}
					string workbookName = Path.GetFileName(this.context.FilePath);
					Application application;
					Workbook workbook;
					Worksheet worksheet;
					// Only the file name of the request path is used to find an open workbook. If
					// one is found its state is restored, and otherwise the full export runs.
					if (helper.TryFindWorkbook(workbookName, out application, out workbook, out worksheet))
					{
						helper.RestoreExcelState(application, workbook, worksheet);
					}
					else
					{
						taskAwaiter = helper.ExportToExcelAsync(this.context, this.cancelTracker).GetAwaiter();
						// When the export has not finished, the state and awaiter are stored and
						// MoveNext returns. It is called again with state 0 once the task
						// completes.
						if (!taskAwaiter.IsCompleted)
						{
							num = 0;
							this.state = 0;
							this.awaiter = taskAwaiter;
							this.builder.AwaitUnsafeOnCompleted<TaskAwaiter, ExcelExportHelper.AsyncOpenWorkbookStateMachine>(ref taskAwaiter, ref this);
							return;
						}
						taskAwaiter.GetResult();
					}
				}
				else
				{
					taskAwaiter = this.awaiter;
					this.awaiter = default(TaskAwaiter);
					num = -1;
					this.state = -1;
					taskAwaiter.GetResult();
				}
			}
			catch (Exception exception)
			{
				this.state = -2;
				this.builder.SetException(exception);
				return;
			}
			this.state = -2;
			this.builder.SetResult();
		}

		[DebuggerHidden]
		void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
		{
			this.builder.SetStateMachine(stateMachine);
		}

		public int state;

		public AsyncTaskMethodBuilder builder;

		public ExcelExportHelper.ExportRequest context;

		public ExcelExportHelper owner;

		public ICancelTracker cancelTracker;

		private TaskAwaiter awaiter;
	}

	/// <summary>
	/// Cached dynamic call sites for indexer, get, set and invoke calls made on late-bound objects.
	/// </summary>
	private static class DynamicCallSites
	{
		public static CallSite<Func<CallSite, object, int, object>> IntIndexerSite;

		public static CallSite<Func<CallSite, object, object>> GetSite;

		public static CallSite<Action<CallSite, object, string, object, int, int>> SetMemberSite;

		public static CallSite<Action<CallSite, object, int, int, int>> SetIndexSite;

		public static CallSite<Action<CallSite, object>> InvokeSite;

		public static CallSite<Action<CallSite, object, object[], object[]>> InvokeArgsSite;
	}
}

/// <summary>
/// The message is optional and passes straight to the base Exception. It is thrown when Excel is in
/// edit mode.
/// </summary>
internal sealed class ToolException : Exception
{
	public ToolException(string message = null)
		: base(message)
	{
	}
}
}
