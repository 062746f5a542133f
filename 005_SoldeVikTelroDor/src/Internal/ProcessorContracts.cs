/*
 * Gives a table's row processing a shared base: the processor returns SourceTable from
 * RetrieveTable, carries a geometry conversion callback, and can turn field indexes into -1 when
 * their field type is unsupported. Row processors write geometry and field values into their
 * RowBuffer through ObjectConverter and do nothing while no buffer is set.
 */
using System;
using System.Collections.Generic;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
namespace SoldeVik.TelroDor.Internal
{
    abstract class ProcessorContracts : LayerProcessorBase
    {
        #region Inner Types

        /// <summary>
        /// Takes a geometry and a flag asking for simplification, and returns the geometry to
        /// store.
        /// </summary>
        public delegate Geometry GeometryConverter(Geometry oper, bool forceSimplify);

        public abstract class RowProcessorBase : LayerProcessorBase.RowProcessor
        {
            //Fields
            private readonly GeometryConverter mConverter;
            //Properties
            public string TableName { get; protected set; }
            protected ProcessorContracts ParentTable { get; private set; }
            public RowBuffer Buffer { get; protected set; }
            public IReadOnlyList<Field> Fields { get; protected set; }

            //Methods
            protected void PutGeometry(Geometry value)
            {
                // validate
                RowBuffer buffer = this.Buffer;
                // With no buffer assigned, the geometry is dropped without error, so Buffer must
                // be set before writing.
                if (buffer == null)
                    return;

                // put
                ObjectConverter.PutGeometry(buffer, value, this.ParentTable, this.mConverter);
            }

            protected void PutValue(int index, object value)
            {
                // validate
                RowBuffer buffer = this.Buffer;
                // Like PutGeometry, a missing buffer makes this a silent no-op; Fields is passed
                // along for the index lookup.
                if (buffer == null)
                    return;

                // put
                ObjectConverter.PutValue(buffer, index, value, this.Fields);
            }
        }

        #endregion

        #region Constructors
        public ProcessorContracts(DataSource parent, bool verify)
            : base(parent, verify)
        {

        }
        #endregion
        #region Properties
        public GeometryConverter Operation { get; set; }
        private Table mTable;
        public Table SourceTable
        {
            get { return this.mTable; }
            set { this.mTable = value; }
        }

        #endregion

        #region ITraversable

        /// <summary>
        /// Returns whatever SourceTable holds, which is null until it is assigned.
        /// </summary>
        protected override Table RetrieveTable()
        {
            return this.SourceTable;
        }

        #endregion
        #region Protected methods
        protected void ApplyEntries(IList<FieldCapitalizationSettings> values)
        {
        }

        /// <summary>
        /// Rewrites the list in place and reads the field list again on every call.
        /// </summary>
        protected void MarkUnsetIndexes(IList<int> indexes)
        {
            IReadOnlyList<Field> fields = FieldListReader.GetFields(this.SourceTable);
            for (int i = 0; i < indexes.Count; i++)
            {
                // A negative entry already means unset, so it is kept as it is.
                if (indexes[i] < 0)
                    continue;

                // The type check uses the field at the same position as the entry, so {3, -1, 5}
                // with an unsupported field 0 becomes {-1, -1, 5}.
                if (FieldConverter.IsUnsupported(fields[i].FieldType))
                    indexes[i] = -1;
            }
        }

        #endregion
    }
}
