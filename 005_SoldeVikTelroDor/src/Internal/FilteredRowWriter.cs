using System.Collections.Generic;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class FilteredRowWriter : CursorQueryBase<FilteredTableQuery>
    {
        public FilteredRowWriter(DataSource dataSource, bool recycling, QueryFilter filter) : base(dataSource, recycling, false, filter)
        {
        }

        public string IdFieldName { get; set; }

        public List<int> FieldIndexes { get; set; }

        public IList<SortSpecification> FieldDescriptors { get; set; }

        internal abstract class InsertWriter : ProcessorContracts.RowProcessorBase
        {
            public InsertCursor RowInserter { get; set; }

            protected void FillAttributes(IList<int> fieldIndexes, Row row)
            {
                for (int i = 0; i < fieldIndexes.Count; i++)
                {
                    int fieldIndex = fieldIndexes[i];
                    if (fieldIndex >= 0)
                        SetValue(i, row[fieldIndex]);
                }
            }
        }
    }
}
