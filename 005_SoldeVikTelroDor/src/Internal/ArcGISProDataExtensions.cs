/*
 * Finds the tables related to a given table, either through relates stored in a map layer or
 * standalone table definition, or through relationship classes in the table's geodatabase. The
 * display-table path reads each relate's target connection and matches it against the map's
 * connected tables and layers by comparing connection XML. The data path resolves the base table,
 * collects non-composite relationship classes whose origin or destination name ends with the table
 * name, and opens the opposite end as a Table or FeatureClass.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;
using System.Linq;
using Table = ArcGIS.Core.Data.Table;

namespace SoldeVik.TelroDor.Internal;

internal static class ArcGISProDataExtensions
{
    /// <summary>
    /// This is a lazy iterator, so nothing runs until it is enumerated. Display tables that are
    /// neither feature layers nor standalone tables yield nothing, and so do tables without
    /// relates.
    /// </summary>
    public static IEnumerable<IDisplayTable> GetTables(this IDisplayTable displayTable, Map map, bool bDirectOnly = true)
    {
        //Attribute connections
        List<CIMDataConnection> cInfos = null;
        CIMRelateInfoBase[] relates = null;
        if (displayTable is BasicFeatureLayer layer)
        {
            var table = (CIMBasicFeatureLayer)layer.GetDefinition();
            if (table != null)
            {
                var featTable = table.FeatureTable as CIMFeatureTable;
                if (featTable != null)
                {
                    relates = featTable.Relates;
                }
            }
        }
        else if (displayTable is StandaloneTable)
        {
            var table = ((StandaloneTable)displayTable).GetDefinition();
            if (table != null)
            {
                relates = table.Relates;
            }
        }
        else
        {
            yield break;
        }

        if (relates == null)
            yield break;
        // Relates without a target connection are dropped, so the comparison below never calls
        // ToXml on null.
        cInfos = relates.Select(info => info.TargetConnection).Where(a => a !=null).ToList();

        //MapMembers
        using IEnumerator<MapMember> enumerator = map.GetMapTablesAndConnections(true).GetEnumerator();
        while (enumerator.MoveNext())
        {
            var mapMember = enumerator.Current;
            var dataConnection = mapMember.GetDataConnection();
            if (dataConnection == null || mapMember.ConnectionStatus != ConnectionStatus.Connected)
                continue;
            var table = mapMember as IDisplayTable;
            if (table == null)
                continue;

            //Filter with datasourceconnection - no getTable()
            var index = cInfos.FindIndex(a => a.ToXml() == dataConnection.ToXml());
            if (index < 0)
                continue;

            if (bDirectOnly)
                cInfos.RemoveAt(index);

            yield return table;
        }
    }

    public static IEnumerable<RelationshipClassDefinition> GetInternalRelationshipClasses(this Table table)
    {
        table = table.GetBaseTable();
        using Geodatabase geodatabase = table.GetDatastore() as Geodatabase;
        if (geodatabase == null)
            return Array.Empty<RelationshipClassDefinition>();
        var tableName = table.GetName();
        // ToList reads all definitions before the using statement disposes the geodatabase at
        // return.
        return geodatabase.GetDefinitions<RelationshipClassDefinition>().Union(geodatabase.GetDefinitions<AttributedRelationshipClassDefinition>())
            .Where(a => a.GetOriginClass().EndsWith(tableName) || a.GetDestinationClass().EndsWith(tableName))
            .Where(a => !a.IsCompositeRelationship()).ToList();
    }

    public static IEnumerable<Table> GetTables(this Table table)
    {
        table = table.GetBaseTable();
        // Because this method is an iterator, the geodatabase stays open until enumeration
        // finishes or the enumerator is disposed.
        using var geodatabase = table.GetDatastore() as Geodatabase;
        if (geodatabase == null)
            yield break;
        string tableName = table.GetName();
        foreach (var relationshipClassDefinition in table.GetInternalRelationshipClasses())
        {
            //OriginClass/DestinationClass can has several syntax - the last is the table name
            var otherTable = relationshipClassDefinition.GetOriginClass();
            var otherTable2 = relationshipClassDefinition.GetDestinationClass();
            // If the origin name ends with this table's name, the other end is the destination. In
            // a self-relationship both names match, so the destination, which is this same table,
            // is opened.
            var otherTableName = otherTable.EndsWith(tableName) ? otherTable2 : otherTable;
            if (DatasetUtilities.TryOpenDataset<Table>(geodatabase, otherTableName, out var otherTablePart))
            {
                yield return otherTablePart;
                continue;
            }
            // Names that open as neither a Table nor a FeatureClass are skipped without an error.
            if (DatasetUtilities.TryOpenDataset<FeatureClass>(geodatabase, otherTableName, out var otherFeatureClassPart))
            {
                yield return otherFeatureClassPart;
            }
        }
    }
}
