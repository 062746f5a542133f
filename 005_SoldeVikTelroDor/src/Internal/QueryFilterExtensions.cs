using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Extension methods and helpers for QueryFilter instances
    /// </summary>
    internal static class QueryFilterExtensions
    {
        private const Int32 MaxClauseLength = 1000;

        #region Extension methods

        /// <summary>
        /// Adds the fragment if it is not null or empty using the AND operator
        /// </summary>
        /// <param name="query">Query filter instance</param>
        /// <param name="fragment">WHERE clause fragment</param>
        /// <returns>Updated query filter instance</returns>
        /// <remarks>The input query filter instance is updated as a result
        /// of this method call. The return value is the same instance.</remarks>
        public static QueryFilter AppendWhereClause(this QueryFilter query, String fragment)
        {
            if (query == null) throw new ArgumentNullException(nameof(query));
            
            if (!fragment.IsNullOrEmpty())
            {
                String expression = query.GetWhereClause();
                query.WhereClause = expression.IsNullOrEmpty()
                    ? fragment
                    : $"({expression}) AND ({fragment})";
            }
            return query;
        }

        /// <summary>
        /// Adds the list of items to the query item list
        /// </summary>
        /// <param name="query">Query filter instance</param>
        /// <param name="objectIds">List of items</param>
        /// <returns>Updated query filter instance</returns>
        /// <remarks>The input query filter instance is updated as a result
        /// of this method call. The return value is the same instance.</remarks>
        public static QueryFilter IntersectObjectIds(this QueryFilter query, IReadOnlyList<Int64> objectIds)
        {
            if (query == null) throw new ArgumentNullException(nameof(query));

            IReadOnlyList<Int64> originals = query.GetObjectIDs();
            query.SetObjectIDs(originals?.Count > 0
                ? originals.Intersect(objectIds).ToList()
                : objectIds);
            return query;
        }

        /// <summary>
        /// Moves the object IDs of the filter instance into its WHERE clause
        /// </summary>
        /// <param name="query">Query filter instance</param>
        /// <param name="whereClause">Object ID field name</param>
        /// <returns>Updated query filter instance</returns>
        /// <remarks>The input query filter instance is updated as a result
        /// of this method call. The return value is the same instance.</remarks>
        public static QueryFilter RestrictToObjectIds(this QueryFilter query, String whereClause)
        {
            if (query == null) throw new ArgumentNullException(nameof(query));
            if (whereClause.IsNullOrEmpty()) throw new ArgumentNullException(nameof(whereClause), "Value cannot be empty.");

            IReadOnlyList<Int64> objectIds = query.GetObjectIDs();
            if (objectIds?.Count > 0)
            {
                String expression = BuildWhereClause(whereClause, objectIds);
                query.AppendWhereClause(expression);
                query.SetObjectIDs(Array.Empty<Int64>());
            }
            return query;
        }

        /// <summary>
        /// Adds the WHERE clause and list of object IDs to the filter instance
        /// </summary>
        /// <param name="query">Query filter instance</param>
        /// <param name="whereClause">Object ID field name</param>
        /// <param name="objectIds">Object IDs for selection</param>
        public static void SetWhereClauseForIds(this QueryFilter query, String whereClause, IReadOnlyList<Int64> objectIds)
        {
            if (query == null) throw new ArgumentNullException(nameof(query));
            if (whereClause.IsNullOrEmpty()) throw new ArgumentNullException(nameof(whereClause), "Value cannot be empty.");

            String expression = BuildWhereClause(whereClause, objectIds);
            query.AppendWhereClause(expression);
        }

        /// <summary>
        /// Builds the WHERE clause for the ObjectID set, split into chunks
        /// combined with the OR operator.
        /// </summary>
        /// <param name="whereClause">Object ID field name</param>
        /// <param name="objectIds">List of IDs</param>
        /// <returns>Updated WHERE clause</returns>
        private static String BuildWhereClause(String whereClause, IReadOnlyList<Int64> objectIds)
        {
            IEnumerable<String> chunks = objectIds.ToArray()
                .Chunk(MaxClauseLength)
                .Select(a => $"{whereClause} IN ({String.Join(",", a)})");
            return String.Join(" OR ", chunks);
        }

        /// <summary>
        /// Creates a copy of the query filter, keeping its spatial settings if any
        /// </summary>
        /// <param name="query">Query filter instance</param>
        /// <returns>New filter instance</returns>
        public static QueryFilter CloneQueryFilter(this QueryFilter query)
        {
            if (query == null) throw new ArgumentNullException(nameof(query));
            
            var spatial = query as SpatialQueryFilter;
            QueryFilter clone = spatial == null
                ? new QueryFilter() as QueryFilter
                : new SpatialQueryFilter
                    {
                        FilterGeometry = spatial.FilterGeometry,
                        SpatialRelationship = spatial.SpatialRelationship,
                        SearchOrder = spatial.SearchOrder
                    };
            return clone.CopyFilterFrom(query);
        }

        /// <summary>
        /// Copies the query from the source to the target instance
        /// </summary>
        /// <param name="target">Target filter instance</param>
        /// <param name="source">Source filter instance</param>
        /// <returns>Target filter instance</returns>
        public static QueryFilter CopyFilterFrom(this QueryFilter target, QueryFilter source)
        {
            target.WhereClause = source.GetWhereClause();
            target.SetObjectIDs(source.GetObjectIDs());
            target.SubFields = source.SubFields;
            target.PrefixClause = source.PrefixClause;
            target.PostfixClause = source.PostfixClause;
            target.OutputSpatialReference = source.OutputSpatialReference;
            return target;
        }

        #endregion Extension methods
    }
}
