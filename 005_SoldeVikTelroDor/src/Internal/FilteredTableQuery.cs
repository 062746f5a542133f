/*
 * Opens a row cursor over a data source, optionally ordered by field sort specifications.
 * OpenCursor first keeps only the usable specifications; with none it defers to the base query.
 * Otherwise it runs the base query once to gather the matching object IDs, narrows the filter to
 * those IDs and reopens the rows through the table's Sort with the ordering fields. The ID filter
 * and the switched-off default-order flag remain on the instance after a sorted open, so later
 * opens reuse them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Properties;
using SortOrder = SoldeVik.TelroDor.Enums.SortOrder;

namespace SoldeVik.TelroDor.Internal;

internal sealed class FilteredTableQuery : FeatureQuery {
	private bool isEnabled;

	// Whether the rows are read in the table's own order (switched off once the sorted rows' ids are collected).
	private bool UseDefaultOrder = true;

	private IList<SortSpecification> sortedItems;

	private IList<SortSpecification> filteredItems;

	protected bool IsEmpty
	{
		get
		{
			// A null list and an empty list both count as having nothing to sort by.
			if (FilteredItems != null)
			{
				return !FilteredItems.Any();
			}
			return true;
		}
	}

	public bool IsEnabled
	{
		get
		{
			return isEnabled;
		}
		set
		{
			isEnabled = value;
		}
	}

	public IList<SortSpecification> SortedItems
	{
		get
		{
			return sortedItems;
		}
		set
		{
			sortedItems = value;
		}
	}

	public IList<SortSpecification> FilteredItems
	{
		get
		{
			return filteredItems;
		}
		private set
		{
			filteredItems = value;
		}
	}

	public override RowCursor OpenCursor(ICancelTracker cancelTracker, out long count)
	{
		// Recomputed on every open, so changes to SortedItems take effect.
		FilteredItems = GetValidSortItems();
		if (IsEmpty)
		{
			return base.OpenCursor(cancelTracker, out count);
		}
		return OpenSortedCursor(cancelTracker, out count);
	}

	private IList<SortSpecification> GetValidSortItems()
	{
		IList<SortSpecification> items = SortedItems;
		if (items == null)
		{
			return null;
		}
		List<SortSpecification> list = new List<SortSpecification>(items.Count);
		foreach (SortSpecification item in items)
		{
			if (IsValidSort(item))
			{
				list.Add(item);
			}
		}
		return list;
	}

	private bool IsValidSort(SortSpecification item)
	{
		if (IsInvalidSort(item))
		{
			return false;
		}
		if (item is SpatialSortSpecification spatial)
		{
			if (IsInvalidSpatialSort(spatial))
			{
				return false;
			}
			// A usable spatial sort also switches IsEnabled on; nothing here switches it back off.
			IsEnabled = true;
		}
		return true;
	}

	private bool IsInvalidSort(SortSpecification item)
	{
		bool num = string.IsNullOrEmpty(item.FieldName);
		bool num2 = !Enum.IsDefined(typeof(SortOrder), item.SortOrder);
		// Invalid when the field name is missing or the order is not a defined SortOrder value;
		// the non-short-circuit | evaluates both checks.
		return num | num2;
	}

	private bool IsInvalidSpatialSort(SpatialSortSpecification item)
	{
		bool num = !Enum.IsDefined(typeof(SpatialSortOrder), item.SortMethod);
		bool num2 = item.SortMethod != SpatialSortOrder.NONE;
		// NONE counts as invalid, as does any undefined value.
		return num || !num2;
	}

	private RowCursor OpenSortedCursor(ICancelTracker cancelTracker, out long count)
	{
		RowCursor rowCursor = base.OpenCursor(cancelTracker, out count);
		// With zero or one row there is nothing to order, so the first cursor is returned as it
		// is.
		if (count <= 1)
		{
			return rowCursor;
		}
		RowCursor result;
		// The first cursor is disposed once its ids are read, before the sorted cursor is
		// returned.
		using (rowCursor)
		{
			List<long> list = CollectObjectIds(rowCursor, ref count);
			ApplyObjectIdFilter(list);
			ReportProgress(cancelTracker, count);
			UseDefaultOrder = false;
			result = OpenTableCursor(cancelTracker);
		}
		return result;
	}

	private List<long> CollectObjectIds(RowCursor cursor, ref long count)
	{
		List<long> list = new List<long>();
		while (cursor.MoveNext())
		{
			Row row = cursor.Current;
			if (row == null)
			{
				// A null current row ends the scan early.
				break;
			}
			list.Add(row.GetObjectID());
		}
		// count is overwritten with the number of ids actually read, replacing the base query's
		// figure.
		count = list.Count;
		return list;
	}

	private void ApplyObjectIdFilter(IReadOnlyList<long> objectIds)
	{
		if (Filter == null)
		{
			Filter = new QueryFilter();
		}
		Filter.ObjectIDs = objectIds;
	}

	private void ReportProgress(ICancelTracker cancelTracker, long count)
	{
		if (Source is FeatureSource)
		{
			cancelTracker.SetMessage(string.Format(Resources.SortingFeatures, count));
		}
		else
		{
			cancelTracker.SetMessage(string.Format(Resources.SortingRows, count));
		}
	}

	private RowCursor OpenTableCursor(ICancelTracker cancelTracker)
	{
		if (UseDefaultOrder)
		{
			return base.OpenCursor(cancelTracker, out long _);
		}
		TableSortDescription tableSortDescription = GetSortDescription();
		return FeatureClassLookup.GetTable(Source).Sort(tableSortDescription);
	}

	private TableSortDescription GetSortDescription()
	{
		DataSource source = Source;
		List<SortDescription> list2 = new List<SortDescription>();
		List<Field> list = source.GetDatasetFields();
		foreach (SortSpecification current in FilteredItems)
		{
			// Fields are matched by name ignoring case; a specification whose field is not in the
			// dataset is skipped, so the sort can end with fewer keys than FilteredItems.
			int num = list.FindIndex(f => string.Equals(f.Name, current.FieldName, StringComparison.OrdinalIgnoreCase));
			if (num < 0)
			{
				continue;
			}
			SortDescription item = new SortDescription(list[num]);
			item.SortOrder = ConvertSortOrder(current.SortOrder);
			list2.Add(item);
		}
		TableSortDescription result = new TableSortDescription(list2);
		// The filter carries the collected ids, so the sorted cursor returns only the rows the
		// first pass found.
		result.QueryFilter = Filter;
		return result;
	}

	private static ArcGIS.Core.Data.SortOrder ConvertSortOrder(SortOrder order)
	{
		if (order == SortOrder.ASCENDING)
		{
			return ArcGIS.Core.Data.SortOrder.Ascending;
		}
		if (order == SortOrder.DESCENDING)
		{
			return ArcGIS.Core.Data.SortOrder.Descending;
		}
		// Only ascending and descending map across; any other value throws the exception built by
		// the factory.
		throw EnumArgumentFactory.cvqe("CTCkG0u24Z", (int)order, typeof(SortOrder));
	}
}
