/*
 * Reads the rows of one data source through a cursor and passes each row to a row processor,
 * reporting progress and checking for cancellation. LayerProcessorBase.Execute runs BeforeProcess,
 * ProcessCursor and AfterProcess in that order. ProcessCursor opens the cursor, gets a
 * RowProcessor from CreateItem, passes it every row and then calls its Begin, so Initialize runs
 * only after all rows have been seen. CursorQueryBase gets its cursor from a query object that its
 * constructor sets up once. RelatedRowLoader gathers field values from the rows and, in its
 * Initialize step, inserts new rows into the owner's target table, one per source object id.
 */
using ArcGIS.Core.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Base logic for processors that read their rows through a feature query.
    /// </summary>
    internal abstract class CursorQueryBase<T> : ProcessorContracts where T : FeatureQuery, new()
    {
        /// <summary>
        /// The query object is created once per processor, and every cursor opened through
        /// OpenCursor comes from it.
        /// </summary>
        readonly T reader;

        /// <summary>
        /// Copies the data source, selection flag and filter onto a new T before any cursor is
        /// opened, so OpenCursor sees the finished setup.
        /// </summary>
        public CursorQueryBase(DataSource layer, bool useSelection, bool forFeatures, QueryFilter filter)
            : base(layer, forFeatures)
        {
            reader = new T();
            reader.Source = layer;
            reader.UseSelection = useSelection;
            reader.Filter = filter;
        }

        public T Query
        {
            get { return reader; }
        }

        protected override ArcGIS.Core.Data.RowCursor OpenCursor(ICancelTracker cancel, out long count)
        {
            // Passes the call to the query, which reports its row count through count;
            // ProcessCursor uses that count for the skip test and to scale progress.
            return Query.OpenCursor(cancel, out count);
        }
    }

    /// <summary>
    /// Base logic for processors that write the values gathered from the rows
    /// into new rows of a target table.
    /// </summary>
    internal abstract class TableQueryBase : CursorQueryBase<FeatureQuery>
    {
        /// <summary>
        /// The recycling flag is passed on as the query's useSelection argument, and forFeatures is
        /// always false here.
        /// </summary>
        protected TableQueryBase(DataSource layer, bool recycling, ArcGIS.Core.Data.QueryFilter filter, Table targetTable)
            : base(layer, recycling, false, filter)
        {
            Target = targetTable;
        }

        public class RelatedRowLoader : ProcessorContracts.RowProcessorBase
        {

            /// <summary>
            /// Kept so the loader can reach both the source table, for value lookups, and the
            /// target table, for the buffer layout.
            /// </summary>
            private readonly ProcessorContracts owner;

            private readonly AccumulatorSet accumulators;

            /// <summary>
            /// Maps a source object id to index/value pairs that are written after the looked-up
            /// values. When no accumulator has a target, its keys alone decide which rows are
            /// inserted.
            /// </summary>
            private readonly IDictionary<int, IList<Tuple<int, object>>> preassign;

            public RelatedRowLoader(ProcessorContracts owner, IList<FieldAccumulator> map, IDictionary<int, IList<Tuple<int, object>>> preassign)
                : base(owner)
            {
                this.owner = owner;
                accumulators = new AccumulatorSet(map);
                this.preassign = preassign;
            }

            /// <summary>
            /// Each row read by ProcessCursor only updates the accumulators; no output row is
            /// written here.
            /// </summary>
            protected override void ProcessRow(ArcGIS.Core.Data.Row row, ICancelTracker cancel)
            {
                accumulators.Accumulate(row);
                OnRowProcessed(row);
            }

            protected override string DoDescription(long total)
            {
                return string.Format(ToolMessages.RelatedRowsDescription, total);
            }

            /// <summary>
            /// Runs once, from Initialize, after the cursor loop has ended, so the accumulators
            /// already hold everything gathered. Accumulators whose TargetIndex is -1 are left out
            /// of the buckets.
            /// </summary>
            protected virtual void LoadRelatedRows()
            {
                // Example: accumulators with SourceId 7, 7 and 9, all with targets, make two
                // buckets, so two rows are inserted and the first gets two looked-up values.
                var sourceBuckets = new Dictionary<int, IList<FieldAccumulator>>();

                foreach (FieldAccumulator map in accumulators.Accumulators)
                {
                    if (map.TargetIndex != -1)
                    {
                        if (!sourceBuckets.TryGetValue(map.SourceId, out IList<FieldAccumulator> bucket))
                        // Need to create a new mapping collection for one source class
                        {
                            sourceBuckets[map.SourceId] = bucket = new List<FieldAccumulator>();
                        }
                        bucket.Add(map);
                    }
                }

                if (sourceBuckets.Count > 0)
                {
                    foreach (var bucket in sourceBuckets)
                    {
                        // Each bucket starts from an emptied buffer, so values from the previous
                        // source do not carry into the next inserted row.
                        ClearBuffer();
                        foreach (var map in bucket.Value)
                        {
                            object value = GetSourceValue(map.SourceId, map.SourceIndex);
                            SetValue(map.TargetIndex, value);
                        }

                        // Preassigned values for the same source id are applied after the
                        // looked-up values.
                        if (preassign.TryGetValue(bucket.Key, out IList<Tuple<int, object>> values))
                        {
                            SetValues(values);
                        }

                        InsertRow();
                    }
                }
                else
                {
                    // No source class
                    foreach (int key in preassign.Keys)
                    {
                        // With no mapped accumulators, one row is inserted for each preassign key,
                        // holding only its preassigned values.
                        ClearBuffer();
                        SetValues(preassign[key]);
                        InsertRow();
                    }
                }
            }

            // The value of a field of the source row with that object id (null when there is none).
            private object GetSourceValue(int sourceId, int fieldIndex)
            {
                // Each call runs its own search limited to one object id, so a bucket with n
                // fields runs n searches against the owner's source table.
                QueryFilter filter = new QueryFilter { ObjectIDs = new List<long> { sourceId } };
                using (RowCursor cursor = owner.Source.GetTable().Search(filter, false))
                {
                    // The using block disposes the cursor even when a value is returned.
                    return cursor.MoveNext() ? cursor.Current[fieldIndex] : null;
                }
            }

            private void ClearBuffer()
            {
                // Field positions in the target table's definition serve as buffer indices, the
                // same indices that TargetIndex values pass to SetValue.
                IReadOnlyList<ArcGIS.Core.Data.Field> fields = owner.Target.GetDefinition().GetFields();
                for (int i = 0; i < fields.Count; i++)
                {
                    // The object id field is left out; every other field is set to null.
                    if (fields[i].FieldType != ArcGIS.Core.Data.FieldType.OID)
                    {
                        SetValue(i, null);
                    }
                }
            }

            /// <summary>
            /// Hook for derived loaders, called after each row has been accumulated.
            /// </summary>
            protected virtual void OnRowProcessed(ArcGIS.Core.Data.Row row)
            {
            }

            protected override void Initialize(ICancelTracker cancel)
            {
                LoadRelatedRows();
            }
        }
    }

    /// <summary>
    /// Base logic for handling query, reading, and description processing for
    /// one layer.
    /// </summary>
    internal abstract class LayerProcessorBase
    {
        private readonly bool passive;

        private DataSource layer;

        private bool skip;

        /// <summary>
        /// SkipLayer starts as false; in this code only ProcessCursor sets it to true.
        /// </summary>
        protected LayerProcessorBase(DataSource layer, bool passive)
        {
            Layer = layer;
            this.passive = passive;
            SkipLayer = false;
        }

        /// <summary>
        /// The layer/table being evaluated.
        /// And for some workers, modified.
        /// </summary>
        public DataSource Layer
        {
            get
            {
                return layer;
            }
            protected set
            {
                layer = value;
            }
        }

        /// <summary>
        /// A layer can be directly skipped over for processing if it does not meet any conditions.
        /// Performance.
        /// </summary>
        public bool SkipLayer
        {
            get
            {
                return skip;
            }
            protected set
            {
                skip = value;
            }
        }

        protected virtual void BeforeProcess(ICancelTracker cancel)
        {

        }

        protected virtual void AfterProcess(ICancelTracker cancel)
        {
        }

        protected virtual ArcGIS.Core.Data.Table GetTable()
        {
            return null;
        }

        /// <summary>
        /// By default this reports a count of -1 and no cursor, so ProcessCursor reads no rows.
        /// Since -1/100 is 0 in integer division, the progress step falls back to 1.
        /// </summary>
        protected virtual ArcGIS.Core.Data.RowCursor OpenCursor(ICancelTracker cancel, out long count)
        {
            count = -1;
            return null;
        }

        protected virtual RowProcessor CreateItem(ArcGIS.Core.Data.RowCursor reader)
        {
            return null;
        }

        protected virtual int BatchSize
        {
            get
            {
                return 100;
            }
        }

        /// <summary>
        /// Off the GUI thread, run initialization, row reading, and row description processing.
        /// Skip this layer if nothing is qualified.
        /// </summary>
        /// <param name="cancel">
        /// A cancel may be triggered by the progress dialog.
        /// </param>
        /// <param name="messages">Used only by derived classes.</param>
        public void Execute(ICancelTracker cancel, IToolMessages messages = null)
        {
            // Cancellation is checked before each phase and again after the cursor phase, so
            // AfterProcess never starts once a cancel is pending.
            cancel.ThrowIfCancellationRequested();
            BeforeProcess(cancel);

            cancel.ThrowIfCancellationRequested();
            ProcessCursor(cancel);
            cancel.ThrowIfCancellationRequested();

            AfterProcess(cancel);
        }

        protected virtual void ProcessCursor(ICancelTracker cancel)
        {
            long highTotal;
            ArcGIS.Core.Data.RowCursor reader = null;
            try
            {
                // For a passive processor, an empty result marks the layer as skipped and returns
                // before any RowProcessor is created; the outer finally still disposes the cursor.
                reader = OpenCursor(cancel, out highTotal);
                if (passive && highTotal == 0)
                {
                    SkipLayer = true;
                    return;
                }

                cancel.ThrowIfCancellationRequested();
                var executor = CreateItem(reader);
                try
                {
                    // Progress advances once every skipBy rows, which gives about 100 steps in
                    // total. For example, 250 rows give skipBy 2 and 125 steps, while 50 rows give
                    // 0, which is raised to 1.
                    long skipBy = highTotal / 100;
                    if (skipBy == 0)
                    {
                        skipBy = 1;
                    }

                    Tally.Progress(cancel, 0, highTotal, skipBy);
                    // An empty description, which is the RowProcessor default, is not sent to
                    // Tally.
                    string description = executor.GetDescription(highTotal);
                    if (!string.IsNullOrEmpty(description))
                    {
                        Tally.Describe(cancel, description);
                    }

                    if (reader != null)
                    {
                        int count = 0;
                        Row row = null;
                        // Reading stops at the end of the cursor or at the first null Current.
                        while (reader.MoveNext() && (row = reader.Current) != null)
                        {
                            cancel.ThrowIfCancellationRequested();
                            executor.Process(row, cancel);
                            count++;
                            // count is reset after each step, so it never grows past skipBy.
                            if (count % skipBy == 0)
                            {
                                Tally.Step(cancel);
                                count = 0;
                            }
                        }
                    }

                    // Begin runs after every row has been processed, so Initialize overrides such
                    // as RelatedRowLoader's see all the gathered data. It also runs when there was
                    // no cursor.
                    executor.Begin(cancel);
                }
                finally
                {
                    if (executor != null)
                    {
                        // The processor is disposed, before the cursor, even when processing
                        // throws or is cancelled.
                        executor.Dispose();
                    }
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Dispose();
                }
            }
        }

        /// <summary>
        /// Performs the same check used in Execute, but can be called without an instance.
        /// </summary>
        protected internal static void CheckCancellation(ICancelTracker cancel)
        {
            cancel.ThrowIfCancellationRequested();
        }

        /// <summary>
        /// Receives rows one at a time through Process and runs Initialize through Begin once
        /// reading ends; ProcessCursor disposes it afterwards.
        /// </summary>
        public abstract class RowProcessor : System.IDisposable
        {
            private bool processed;

            protected abstract void ProcessRow(ArcGIS.Core.Data.Row row, ICancelTracker cancel);

            protected RowProcessor()
            {
            }

            protected bool IsProcessed
            {
                get { return processed; }
                private set { processed = value; }
            }

            public string GetDescription(long total)
            {
                return DoDescription(total);
            }

            public void Process(ArcGIS.Core.Data.Row row, ICancelTracker cancel)
            {
                ProcessRow(row, cancel);
            }

            public void Begin(ICancelTracker cancel)
            {
                Initialize(cancel);
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            protected virtual string DoDescription(long total)
            {
                return string.Empty;
            }

            protected virtual void Initialize(ICancelTracker cancel)
            {
            }

            protected virtual void Dispose(bool disposing)
            {
                // The base disposal only sets IsProcessed; it releases nothing itself.
                IsProcessed = true;
            }
        }
    }
}
