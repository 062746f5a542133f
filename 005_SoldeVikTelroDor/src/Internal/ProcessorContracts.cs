/*
 * Gives a table's row processing a shared base: the processor returns SourceTable from
 * GetTable, carries a geometry conversion callback, and can turn field indexes into -1 when
 * their field type is unsupported. Row processors write geometry and field values into their
 * RowBuffer through FeatureRowExtensions and do nothing while no buffer is set.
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
            /// <summary>
            /// The name of the target's shape field, or null when the target has none.
            /// </summary>
            protected string ShapeFieldName => (this.ParentTable?.Target as FeatureClass)?.GetDefinition().GetShapeField();

            //Constructors
            protected RowProcessorBase()
            {
            }

            /// <summary>
            /// Writes into the target of the owner: the buffer and fields are the target's.
            /// </summary>
            protected RowProcessorBase(ProcessorContracts owner)
            {
                this.ParentTable = owner;
                this.mConverter = owner.Operation;
                Table target = owner.Target;
                if (target == null)
                    return;
                this.TableName = target.GetName();
                this.Fields = target.GetDefinition().GetFields();
                this.Buffer = target.CreateRowBuffer();
            }

            //Methods
            protected void SetShape(Geometry value)
            {
                // validate
                RowBuffer buffer = this.Buffer;
                // With no buffer assigned, the geometry is dropped without error, so Buffer must
                // be set before writing.
                if (buffer == null)
                    return;

                // put
                FeatureRowExtensions.PutGeometry(buffer, value, this.ShapeFieldName, this.mConverter);
            }

            protected void SetValue(int index, object value)
            {
                // validate
                RowBuffer buffer = this.Buffer;
                // Like SetShape, a missing buffer makes this a silent no-op; Fields is passed
                // along for the index lookup.
                if (buffer == null)
                    return;

                // put
                FeatureRowExtensions.PutValue(buffer, index, value, this.Fields);
            }

            protected void SetValues(IEnumerable<Tuple<int, object>> values)
            {
                foreach (Tuple<int, object> value in values)
                    SetValue(value.Item1, value.Item2);
            }

            /// <summary>
            /// Creates a row of the target from the buffer.
            /// </summary>
            protected Row InsertRow()
            {
                return this.ParentTable.Target.CreateRow(this.Buffer);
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
        /// <summary>
        /// The table the row processors write to.
        /// </summary>
        public Table Target { get; set; }
        /// <summary>
        /// The data source whose rows are read.
        /// </summary>
        public DataSource Source => Layer;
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
        protected override Table GetTable()
        {
            return this.SourceTable;
        }

        #endregion
        #region Protected methods
        protected Table GetTarget()
        {
            return this.Target ?? throw new InvalidOperationException("The processor has no target table.");
        }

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

                // The type check uses the field the entry points to, so {3, -1, 5}
                // with an unsupported field 3 becomes {-1, -1, 5}.
                if (FieldConverter.IsUnsupported(fields[indexes[i]].FieldType))
                    indexes[i] = -1;
            }
        }

        #endregion
    }
}
