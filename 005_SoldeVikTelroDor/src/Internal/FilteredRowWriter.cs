/*
 * Copies rows from a data source into an insert target. A cursor query reads the rows, optionally
 * filtered by WhereClause and sorted by FieldDescriptors. A RowCopier then fills each row's target
 * values through the FieldIndexes map and inserts it. FieldIndexes must be non-null before rows
 * are processed, because the copier reads its Count for every row.
 */
using System.Collections.Generic;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class FilteredRowWriter : CursorQueryBase<FilteredTableQuery>
    {
        public FilteredRowWriter(DataSource dataSource, bool recycling, QueryFilter filter) : base(dataSource, recycling, false, filter)
        {
        }

        public string IdFieldName { get; set; }

        /// <summary>
        /// Position i holds the source field index for target value i, and a negative entry leaves
        /// target value i unset.
        /// </summary>
        public List<int> FieldIndexes { get; set; }

        public IList<SortSpecification> FieldDescriptors { get; set; }

        /// <summary>The where clause of the rows read (none: all rows).</summary>
        public string WhereClause
        {
            get => Query.Filter?.WhereClause;
            set
            {
                // Creates a filter on the first write, so a where clause can be set even when the
                // query was built with a null filter; until then the getter returns null.
                Query.Filter ??= new QueryFilter();
                Query.Filter.WhereClause = value;
            }
        }

        /// <summary>The geometry type of the target (none for a table).</summary>
        public GeometryType? GeometryType { get; private set; }

        public void SetGeometryType(GeometryType? geometryType) => GeometryType = geometryType;

        // The rows are read in the order of the sort fields and each is written into the target through the field map.
        protected override void BeforeProcess(ICancelTracker cancel) => Query.SortedItems = FieldDescriptors;

        /// <summary>
        /// A new copier is made for each cursor; it ignores the cursor and reads the field map from
        /// its owner.
        /// </summary>
        protected override LayerProcessorBase.RowProcessor CreateItem(RowCursor cursor) => new RowCopier(this);

        private sealed class RowCopier : InsertWriter
        {
            private readonly FilteredRowWriter owner;

            public RowCopier(FilteredRowWriter owner) : base(owner) => this.owner = owner;

            protected override void ProcessRow(Row row, ICancelTracker cancel)
            {
                FillAttributes(owner.FieldIndexes, row);
                InsertRow();
            }
        }

        internal abstract class InsertWriter : ProcessorContracts.RowProcessorBase
        {
            protected InsertWriter(ProcessorContracts owner) : base(owner) { }

            public InsertCursor RowInserter { get; set; }

            protected void FillAttributes(IList<int> fieldIndexes, Row row)
            {
                for (int i = 0; i < fieldIndexes.Count; i++)
                {
                    int fieldIndex = fieldIndexes[i];
                    // Example: the map [3, -1, 0] writes source field 3 into value 0 and source
                    // field 0 into value 2, and leaves value 1 untouched.
                    if (fieldIndex >= 0)
                        SetValue(i, row[fieldIndex]);
                }
            }
        }
    }
}
