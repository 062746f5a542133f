/*
 * Sets up the dissolve query over a source table and hands its rows to a RowInserter. Execute
 * sorts the query by every requested non-shape field and then by any other sort fields, so rows
 * with equal values arrive together. CreateRowSet then builds the field map and opens an insert
 * cursor on the output table. The properties configure both the query and the comparer that the
 * inserter uses.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed partial class ShapeRowCursor : CursorBase<FilteredTableQuery>
    {
        public ShapeRowCursor(DataSource table, bool detectCancel, QueryFilter? queryFilter)
             : base(table, detectCancel, queryFilter)
        { }
        /// <summary>
        /// Set by Execute and read by the inserter's geometry comparer, so it is only available
        /// once Execute has run.
        /// </summary>
        public Core.ICancelTracker? CancelTracker { get; set; }
        public List<int>? ObjectIds { get; set; }
        public IEnumerable<string>? FieldNames { get; set; }
        public IList<SortSpecification>? SortFields { get; set; }
        public int RowLimit { get; set; }
        public int StartOffset { get; set; }
        public bool IncludeGeometry { get; set; }
        public bool IncludeAttributes { get; set; }
        public bool IsDistinct { get; set; }
        public double? XYTolerance { get; set; }
        public double? ZResolution { get; set; }
        public Units OutputUnits { get; set; }
        public bool? HasZ { get; set; }
        public bool? HasM { get; set; }
        public bool IsClipped { get; set; }
        public bool IsSimplified { get; set; }
        public GeometryType? GeometryKind { get; set; }
        private string? ShapeFieldName => (Table as FeatureSource)?.ShapeFieldName;
        /// <summary>
        /// Returns -1 when the shape field is not among the requested fields, and the inserter then
        /// writes rows without geometric grouping; FieldNames must be set before this is read.
        /// </summary>
        private int ShapeFieldIndex => FieldNames!.Contains(ShapeFieldName)
            ? Table.FindField(ShapeFieldName)
            : -1;
        private IEnumerable<string> UnionFieldNames =>
            FieldNames!.Where(IsNotShapeField);
        /// <summary>
        /// Every union field sorts ascending first, and extra sort fields follow only if their name
        /// matches no union field, ignoring case.
        /// </summary>
        private IEnumerable<SortSpecification> UnionParameters
        {
            get
            {
                var paramsll = UnionFieldNames
                    .Select(s => new SortSpecification { Name = s, Order = Enums.SortOrder.ASCENDING });
                var paramsExtra = SortFields!.Where(IsNotInShpUnion);
                return paramsll.Concat(paramsExtra);
            }
        }
        protected override LayerProcessorBase.RowProcessor CreateRowSet(RowCursor cursor)
        {
            // FieldIndexes are the source indexes of the union fields, which the inserter compares
            // row by row to detect a new group.
            var fieldMap = new RowInserter.FieldMap
            {
                FieldIndexMap = GetUnionIndices(),
                FieldIndexes = UnionFieldNames.Select(Table.FindField)
            };
            var t = new RowInserter(this, fieldMap);
            t.Inserter = OutputTable.CreateInsertCursor();
            return t;
        }

        /// <summary>
        /// Sort fields are set on the query before base execution, so the cursor returns rows
        /// already ordered for grouping.
        /// </summary>
        protected override RowCursor Execute(ICancelTracker cancelTracker, out long count)
        {
            CancelTracker = cancelTracker;
            Query.SortFields = UnionParameters.ToList();
            return base.Execute(cancelTracker, out count);
        }

        /// <summary>
        /// Maps each non-negative entry of ObjectIds, used as a field index, to its position in the
        /// list, except an OID field, which maps to RowLimit when RowLimit is not negative. For
        /// example [3, -1, 5] with no OID field gives {3: 0, 5: 2}, because skipped entries still
        /// use up a position. A repeated index makes Dictionary.Add throw.
        /// </summary>
        private IDictionary<int, int> GetUnionIndices()
        {
            var table = Table;
            var unionIndices = new Dictionary<int, int>();
            for (var count = 0;
                count < ObjectIds!.Count;
                count++)
            {
                var index = ObjectIds[count];
                if (index < 0)
                    continue;
                if (table.GetField(index).FieldType == Objects.Data.FieldType.OID && RowLimit >= 0)
                    unionIndices.Add(index, RowLimit);
                else
                    unionIndices.Add(index, count);
            }
            return unionIndices;
        }

        private bool IsNotShapeField(string field) =>
            field != ShapeFieldName;

        /// <summary>
        /// Compares names case-insensitively, unlike IsNotShapeField, which uses ordinal string
        /// equality.
        /// </summary>
        private bool IsNotInShpUnion(SortSpecification field) =>
            !UnionFieldNames.Contains(field.Name, StringComparer.OrdinalIgnoreCase);
    }
}
