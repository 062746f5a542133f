/*
 * Builds a row cursor over Table, merging the layer's definition query into Filter and counting
 * matching rows before searching.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Tools.DataConverters
{
	public class SimpleInputCursorCreator : InputCursorCreator
	{
		public override RowCursor CreateCursor(ICancelTracker tracker, out int count)
		{
			count = default;

			if (Table != null)
			{
				if(Table.WhereClause() is { } where && !string.IsNullOrEmpty(where)) // apply the definition query
				{
					QueryFilter filter = Filter ?? new QueryFilter();
					if (filter.WhereClause is {Length: > 0} w) // combine with the filter's own condition
					{
						where = $@"({w}) and ({where})";
					}

					// For example, filter A = 1 with definition query B = 2 gives (A = 1) and (B =
					// 2), and the result is stored back into Filter.
					filter.WhereClause = where;
					Filter = filter;
				}
				
				var table = Table.GetTable();

				// The count comes from the underlying table and ignores Time and Range.
				count = table.GetCount(Filter);
				// With Recycling the search goes through the display table, using Time and Range.
				// Otherwise it runs on the underlying table with a non-recycling cursor, and Time
				// and Range are not applied.
				return Recycling
					? Table.Search(Filter, Time, Range)
					: table.Search(Filter, Recycling);
			}
			return null;
		}
	}
}
