/*
 * Returns rows sorted by the field names gathered through AddFields, which must be called before
 * OpenCursor. With no names gathered, both query paths behave exactly as in FeatureQuery.
 * Otherwise each path returns a Table.Sort cursor whose sort order follows the names in the order
 * they were added, and which is filtered by the current Filter.
 */
using System;
using System.Collections.Generic;
using ArcGIS.Core.Data;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal;

internal sealed class SortedFeatureQuery : FeatureQuery
{
    readonly List<string> addFieldNames = new();

    public SortedFeatureQuery() { }

    public void AddFields(params string[] fieldNames)
    {
        if (fieldNames == null || fieldNames.Length == 0)
        {
            return;
        }

        for (int i = 0; i < fieldNames.Length; i++)
        {
            string? field = fieldNames[i];
            // Blank names and repeats are skipped, so AddFields("A", "A", " ") keeps only A, and
            // first-seen order sets the sort priority.
            if (field != null && String.IsNullOrWhiteSpace(field) == false)
                if (addFieldNames.Contains(field) == false)
                    addFieldNames.Add(field);
        }
    }

    protected override RowCursor QueryDisplayTable(ICancelTracker token, out long count)
    {
        // The base query still runs, since it sets Filter and count, which the sort description
        // reuses; its cursor is then disposed.
        RowCursor cursor = base.QueryDisplayTable(token, out count);
        if (addFieldNames.Count == 0)
        {
            return cursor;
        }

        cursor?.Dispose();
        TableSortDescription sortDescription = GetSortDescription();
        return FeatureClassLookup.GetTable(Source).Sort(sortDescription);
    }

    protected override RowCursor QueryTable(ICancelTracker token, out long count)
    {
        if (addFieldNames.Count == 0)
        {
            return base.QueryTable(token, out count);
        }

        TableSortDescription sortDescription = GetSortDescription();
        Table table = Source.Table;
        // Fields are not written into Filter on this path, so count uses Filter as it stands.
        count = table.GetCount(Filter);
        return table.Sort(sortDescription);
    }

    private TableSortDescription GetSortDescription()
    {
        DataSource source = Source;
        List<Field> fields = source.GetDatasetFields();
        var sortDescriptors = new List<SortDescription>();
        foreach (string fieldName in addFieldNames)
        {
            int fieldIndex = source.FindField(fieldName);
            // Names the source cannot find are dropped, and the index must match the order of
            // GetDatasetFields.
            if (fieldIndex < 0)
                continue;
            SortDescription sortDescription = new(fields[fieldIndex]);
            sortDescriptors.Add(sortDescription);
        }
        var sortDescription1 = new TableSortDescription(sortDescriptors);
        sortDescription1.QueryFilter = Filter;
        return sortDescription1;
    }
}
