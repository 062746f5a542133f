using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor
{
    /// <summary>
    /// The definition queries the definition-query menu lists and builds for the selected layers and tables.
    /// </summary>
    internal static class DefinitionQueryHelper
    {
        /// <summary>
        /// The queries with a name each: a query without one gets the first free "Query N", so the menu can apply it by name.
        /// </summary>
        public static DefinitionQuery[] EnsureNames(DefinitionQuery[] queries)
        {
            var used = new HashSet<string>(queries.Where(query => !string.IsNullOrEmpty(query.Name)).Select(query => query.Name));
            int next = 1;
            return queries.Select(query =>
            {
                if (!string.IsNullOrEmpty(query.Name))
                    return query;
                string name;
                do
                {
                    name = $"Query {next++}";
                }
                while (!used.Add(name));
                return new DefinitionQuery(name, query.WhereClause);
            }).ToArray();
        }

        /// <summary>Whether rows are selected in the layer, so that a query can keep just them.</summary>
        public static bool CanCreateQueryFromSelection(this BasicFeatureLayer layer) => CanCreateQueryFromSelection((IDisplayTable)layer);

        public static bool CanCreateQueryFromSelection(this StandaloneTable table) => CanCreateQueryFromSelection((IDisplayTable)table);

        /// <summary>The where clause that keeps the selected rows: their object ids.</summary>
        public static string GetSelectionWhereClause(this BasicFeatureLayer layer) => GetSelectionWhereClause((IDisplayTable)layer);

        public static string GetSelectionWhereClause(this StandaloneTable table) => GetSelectionWhereClause((IDisplayTable)table);

        private static bool CanCreateQueryFromSelection(IDisplayTable displayTable) =>
            displayTable.GetTable() != null && displayTable.GetSelection().GetObjectIDs().Count > 0;

        private static string GetSelectionWhereClause(IDisplayTable displayTable)
        {
            Table table = displayTable.GetTable();
            string objectIdField = table.GetDefinition().GetObjectIDField();
            return $"{objectIdField} IN ({string.Join(",", displayTable.GetSelection().GetObjectIDs())})";
        }
    }
}
