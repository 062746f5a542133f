using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates cursors over a data source.
/// </summary>
internal class FeatureQuery : IRowSource, ITimeFilteredSource
{
    public FeatureQuery() { }

    #region Properties

    /// <summary>
    /// The queried data source
    /// </summary>
    public DataSource Source { get; set; }

    DataSource IRowSource.Table => Source;

    /// <summary>
    /// If True only the selected rows are queried.
    /// </summary>
    public bool UseSelection { get; set; } = false;

    /// <summary>
    /// Time extent of the query
    /// </summary>
    public TimeRange? Time { get; set; } = null;

    /// <summary>
    /// Range extent of the query
    /// </summary>
    public RangeExtent? Extent { get; set; } = null;

    /// <summary>
    /// List of fields to include.
    /// </summary>
    public string[]? Fields { get; set; } = null;

    /// <summary>
    /// Query filter.
    /// </summary>
    public QueryFilter? Filter { get; set; } = null;

    /// <summary>
    /// Whether a recycling cursor may be used.
    /// </summary>
    public bool Recycling { get; set; } = true;

    /// <summary>
    /// Whether the selection is used only when selected rows fall within the time and range extent.
    /// </summary>
    public bool OnlyVisible { get; set; } = false;

    /// <summary>
    /// Whether the table of the data source is resolved through the map.
    /// </summary>
    public bool ApplyFilter { get; set; } = true;

    #endregion

    /// <summary>
    /// Creates a RowCursor based on parameters and data source.
    /// </summary>
    /// <param name="token"></param>
    /// <returns></returns>
    public virtual RowCursor OpenCursor(ICancelTracker token, out long count)
    {
        return Source.DisplayTable != null ? QueryDisplayTable(token, out count) : QueryTable(token, out count);
    }

    protected virtual RowCursor QueryTable(ICancelTracker token, out long count)
    {
        Table table = Source.Table;

        // Add fields
        string[]? fields = Fields;
        if (fields != null)
        {
            QueryFilter? qf = (Filter == null ? null : Filter.Clone());
            qf ??= new QueryFilter();
            qf.SubFields = String.Join(',', fields);
            Filter = qf;
        }

        return SearchTable(table, out count);
    }

    protected virtual RowCursor QueryDisplayTable(ICancelTracker token, out long count)
    {
        // Initial query filter
        QueryFilter? qf = (Filter == null ? null : Filter.Clone());
        qf ??= new QueryFilter();
        IDisplayTable table = Source.DisplayTable;

        // Add Oid field
        FieldDescription? oidField = table.GetFieldDescriptions().FirstOrDefault(fd => fd.Type == FieldType.OID);
        string? oidFieldName = oidField == null ? null : oidField.Name;
        if (String.IsNullOrWhiteSpace(oidFieldName) == false)
            qf.AddOIDField(oidFieldName);

        // Subset of Objects
        if (UseSelection == true)
        {
            Selection? selection = table.GetSelection();
            IReadOnlyList<long>? selectedOids = selection == null ? null : selection.GetObjectIDs();
            if (selectedOids != null && selectedOids.Count > 0)
            {
                // Set selected OIDs in QueryFilter 
                QueryFilter selectionFilter = qf.Clone();
                QueryFilterHelper.AddObjectIds(selectionFilter, selectedOids);
                if (String.IsNullOrWhiteSpace(oidFieldName) == false)
                    selectionFilter.AddOIDField(oidFieldName);

                if (OnlyVisible == true)
                {
                    using RowCursor cursor = table.Search(selectionFilter, Time, Extent, null);
                    if (cursor.MoveNext())
                        qf = selectionFilter;
                }
                else
                {
                    qf = selectionFilter;
                }
            }
        }

        // Add fields
        string[]? fields = Fields;
        if (fields != null)
        {
            qf.SubFields = String.Join(',', fields);
        }

        if (Recycling == true)
        {
            // Compute count
            QueryFilter countFilter = qf.Clone();
            if (table is ITableDefinitionQueries definitionQueries)
            {
                QueryFilterHelper.AddWhereClause(countFilter, definitionQueries.DefinitionQuery);
            }

            CIMFeatureLayer? definition = (table is BasicFeatureLayer featureLayer ? featureLayer.GetDefinition() : null) as CIMFeatureLayer;
            string? definitionExpression = definition == null ? null : definition.FeatureTable.DefinitionExpression;
            if (String.IsNullOrWhiteSpace(definitionExpression) == false)
            {
                using RowCursor cursor = table.Search(null, Time, Extent, null);
                long[] oids = cursor.AsEnumerable().Select(x => { using Row row = x; return row.GetObjectID(); }).ToArray();
                QueryFilterHelper.AddObjectIds(countFilter, oidFieldName, oids);
            }

            Table dataTable = DisplayTableHelper.drig(table);
            count = dataTable.GetCount(countFilter);
            Filter = countFilter;
            return table.Search(qf, Time, Extent, null);
        }

        // Default
        Filter = qf;
        if (table is ITableDefinitionQueries tableDefinitionQueries)
        {
            Filter = QueryFilterHelper.AddWhereClause(qf, tableDefinitionQueries.DefinitionQuery);
        }

        Table sourceTable = Source.Table;
        if (ApplyFilter == true)
        {
            sourceTable = DisplayTableHelper.drig(table) ?? sourceTable;
        }
        return SearchTable(sourceTable, out count);
    }

    private RowCursor SearchTable(Table table, out long count)
    {
        QueryFilter qf = Filter ?? new QueryFilter();
        count = table.GetCount(qf);
        return table.Search(qf, Recycling);
    }
}
