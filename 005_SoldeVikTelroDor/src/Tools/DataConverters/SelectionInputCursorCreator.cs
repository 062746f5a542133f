/*
 * Narrows input to the table's selected rows, then delegates to the simple creator, which applies
 * the definition query, counts rows and opens the cursor.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Tools.DataConverters
{
	public class SelectionInputCursorCreator : SimpleInputCursorCreator
	{
		public bool UseSelection { get; set; }

		public override RowCursor CreateCursor(ICancelTracker tracker, out int count)
		{
			count = default;

			if (Table == null)
			{
				return null;
			}

			// restrict to the selection, if any of its rows are found; use the entire table otherwise
			if (UseSelection && Table.GetSelection() is { } selection &&
			    selection.GetObjectIDs() is { Count: > 0 } ids)
			{
				QueryFilter filter = Filter ?? new QueryFilter();
				filter.ObjectIDs = ids;
				using (RowCursor rows = Table.Search(filter, Time, Range))
				{
					// Filter is replaced only when at least one selected row matches under Time
					// and Range; otherwise the whole table is read.
					if (rows.MoveNext())
					{
						Filter = filter;
					}
				}
			}

			return base.CreateCursor(tracker, out count);
		}
	}
}
