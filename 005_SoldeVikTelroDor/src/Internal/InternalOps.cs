/*
 * Groups small internal helpers used around the export code: a bag of export option flags, an
 * empty state marker, a holder that disposes one class resource, and a cursor subclass that
 * produces row loaders. RowSetCursor passes its source, recycling flag and table to TableQueryBase
 * and keeps the accumulator list and row-value dictionary for the loaders it creates.
 */
namespace SoldeVik.TelroDor.Internal
{
    #region

    using System;
    using System.Collections.Generic;

    #endregion

    internal sealed class ExportFlags
    {
        public bool IncludeHeader { get; set; }
        public bool AutoFit { get; set; }
        public bool FreezePanes { get; set; }
    }

    internal sealed class NoOpState
    {
    }

    internal sealed class DisposableHolder<TResource> : IDisposable where TResource : class
    {
        public DisposableHolder(TResource resource)
        {
            Resource = resource;
        }

        public TResource Resource { get; private set; }

        public void Dispose()
        {
            if (Resource is null)
            {
                return;
            }

            // Any exception from the cast or from Dispose is swallowed, and Resource is cleared
            // afterwards, so a second Dispose returns early.
            try
            {
                ((IDisposable)this.Resource!).Dispose();
            }
            catch
            {
            }

            Resource = null;
        }
    }

    internal sealed class RowSetCursor : TableQueryBase
    {
        private readonly IList<FieldAccumulator> _accumulators;
        private readonly IDictionary<int, IList<Tuple<int, object>>> _valuesByRow;

        public RowSetCursor(DataSource source, bool recycling,
            IList<FieldAccumulator> accumulators,
            IDictionary<int, IList<Tuple<int, object>>> valuesByRow, ArcGIS.Core.Data.Table table) : base(source, recycling, null, table)
        {
            _accumulators = accumulators;
            _valuesByRow = valuesByRow;
        }

        /// <summary>
        /// The cursor argument is not used; every loader built here shares the same accumulator
        /// list and row-value dictionary.
        /// </summary>
        protected override LayerProcessorBase.RowProcessor CreateItem(ArcGIS.Core.Data.RowCursor cursor)
        {
            return new RelatedRowLoader(this, _accumulators, _valuesByRow);
        }
    }
}
