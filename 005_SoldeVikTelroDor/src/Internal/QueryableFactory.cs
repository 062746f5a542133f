/*
 * Wraps ArcGIS table or layer search and select delegates as awaitable, lazily read sequences of
 * typed records, with row counts and chained selections. Both queryable kinds open a cursor on a
 * QueuedTask, read its first row there, and then yield one task per row; each task hands out the
 * current row and advances the cursor. A selection result becomes a new queryable of the same
 * kind, built over that Selection's own Search and Select, so later queries see only the selected
 * rows. CastTo wraps either kind in a view that converts rows to a derived record type and shares
 * the source's delegates and counts.
 */
namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Entry point for creating and retyping queryables; the concrete classes are private, so
    /// callers only see ISelectableTable.
    /// </summary>
    internal static class QueryableFactory
    {
        /// <summary>
        /// For plain tables: search takes a filter and a cursor flag, select takes a filter and a
        /// SelectionOption.
        /// </summary>
        public static ISelectableTable<TRow> CreateRowQueryable<TRow>(System.Func<ArcGIS.Core.Data.QueryFilter, bool, ArcGIS.Core.Data.RowCursor> search, System.Func<ArcGIS.Core.Data.QueryFilter, ArcGIS.Core.Data.SelectionOption, ArcGIS.Core.Data.Selection> select) where TRow : IBaseRecord
        {
            return new RowQueryable<TRow>(search, select);
        }

        /// <summary>
        /// For layers: the delegates also take a time range, range extent and floor filter
        /// settings, and select takes a SelectionCombinationMethod.
        /// </summary>
        public static ISelectableTable<TRow> CreateRowQueryableWithTime<TRow>(System.Func<ArcGIS.Core.Data.QueryFilter, ArcGIS.Desktop.Mapping.TimeRange, ArcGIS.Desktop.Mapping.RangeExtent, ArcGIS.Core.CIM.CIMFloorFilterSettings, ArcGIS.Core.Data.RowCursor> search, System.Func<ArcGIS.Core.Data.QueryFilter, ArcGIS.Desktop.Mapping.SelectionCombinationMethod, ArcGIS.Desktop.Mapping.TimeRange, ArcGIS.Desktop.Mapping.RangeExtent, ArcGIS.Core.CIM.CIMFloorFilterSettings, ArcGIS.Core.Data.Selection> select) where TRow : IBaseRecord
        {
            return new RowQueryableWithTime<TRow>(search, select);
        }

        /// <summary>
        /// Retypes a queryable without searching again; the result still calls the original
        /// delegates.
        /// </summary>
        public static ISelectableTable<TTarget> CastTo<TRow, TTarget>(this ISelectableTable<TRow> table) where TRow : IBaseRecord where TTarget : TRow
        {
            // Only the two private queryable classes can be retyped, because the wrappers need
            // their private delegates and DoSearch.
            if (table is RowQueryable<TRow> rowQueryable)
            {
                return new RowQueryable<TRow>.CastRowQueryable<TTarget>(rowQueryable);
            }
            if (table is RowQueryableWithTime<TRow> rowQueryableWithTime)
            {
                return new RowQueryableWithTime<TRow>.CastRowQueryableWithTime<TTarget>(rowQueryableWithTime);
            }
            // Any other ISelectableTable implementation ends here with the exception built by
            // InstanceHolder2667.CreateException.
            throw InstanceHolder2667.CreateException();
        }

        /// <summary>
        /// Queryable over a plain table: searches run the stored search delegate, and selections
        /// always ask for OnlyIDs.
        /// </summary>
        private class RowQueryable<TRow> : ISelectableTable<TRow>, IRowCount, IAwaitableQuery<TRow> where TRow : IBaseRecord
        {
            private readonly System.Func<ArcGIS.Core.Data.QueryFilter, bool, ArcGIS.Core.Data.RowCursor> search;
            private readonly System.Func<ArcGIS.Core.Data.QueryFilter, ArcGIS.Core.Data.SelectionOption, ArcGIS.Core.Data.Selection> select;
            /// <summary>
            /// Built once per instance, so every read of RowsCount goes through the same
            /// IValueAsync.
            /// </summary>
            private readonly IValueAsync<long> rowsCount;

            public RowQueryable(System.Func<ArcGIS.Core.Data.QueryFilter, bool, ArcGIS.Core.Data.RowCursor> search, System.Func<ArcGIS.Core.Data.QueryFilter, ArcGIS.Core.Data.SelectionOption, ArcGIS.Core.Data.Selection> select)
            {
                this.search = search;
                this.select = select;
                // The count runs select with a null filter and OnlyIDs, and the Selection is
                // passed to InstanceHolder06412.dtbe.
                rowsCount = PropertyFactory3.Create<long>(() => InstanceHolder06412.dtbe(select(null, ArcGIS.Core.Data.SelectionOption.OnlyIDs)), true);
            }

            /// <summary>
            /// Awaiting the queryable directly means running GetItems with no settings.
            /// </summary>
            public System.Runtime.CompilerServices.TaskAwaiter<System.Collections.Generic.IEnumerable<System.Threading.Tasks.Task<TRow>>> GetAwaiter2()
            {
                return GetItems(null).GetAwaiter2();
            }

            /// <summary>
            /// Also starts from an unfiltered GetItems.
            /// </summary>
            public IAwaitableQuery<TResult> OfType<TResult>()
            {
                return GetItems(null).OfType<TResult>();
            }

            public IValueAsync<long> RowsCount => rowsCount;

            /// <summary>
            /// Nothing is searched here; the cursor opens only when the returned query is awaited
            /// through FromTaskOfTasks.
            /// </summary>
            public IAwaitableQuery<TRow> GetItems(ISourceSettings settings = null)
            {
                // EnvelopeExtractor.cgqk turns the settings, which may be null, into the
                // QueryFilter handed to the search delegate.
                IAwaitableQuery<ArcGIS.Core.Data.Row> rows = AsyncSequenceHelpers.FromTaskOfTasks<ArcGIS.Core.Data.Row>(DoSearch(EnvelopeExtractor.cgqk<ArcGIS.Core.Data.QueryFilter>(settings)), false);
                // Each Row is turned into TRow by ToTypedRow as it is read.
                return AsyncSequenceHelpers.Select<ArcGIS.Core.Data.Row, TRow>(rows, row => RowExtensions.ToTypedRow<TRow>(row));
            }

            /// <summary>
            /// Runs select on the QueuedTask and wraps the Selection in a new RowQueryable; the
            /// current instance is left unchanged.
            /// </summary>
            public System.Threading.Tasks.Task<ISelectableTable<TRow>> SelectAsync(ISourceSettings settings = null)
            {
                return ArcGIS.Desktop.Framework.Threading.Tasks.QueuedTask.Run<ISelectableTable<TRow>>(() =>
                {
                    ArcGIS.Core.Data.Selection selection = select(EnvelopeExtractor.cgqk<ArcGIS.Core.Data.QueryFilter>(settings), ArcGIS.Core.Data.SelectionOption.OnlyIDs);
                    // The new instance gets its own lazily built RowsCount, so counts on the
                    // result cover the selection only.
                    return new RowQueryable<TRow>(selection.Search, selection.Select);
                }, System.Threading.Tasks.TaskCreationOptions.None);
            }

            /// <summary>
            /// Opens the cursor and reads its first row on the QueuedTask, so an empty result never
            /// reaches EnumerateRows. Example: a filter that matches nothing makes MoveNext return
            /// false, the cursor is disposed at once, and an empty sequence comes back.
            /// </summary>
            private async System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<System.Threading.Tasks.Task<ArcGIS.Core.Data.Row>>> DoSearch(ArcGIS.Core.Data.QueryFilter filter)
            {
                ArcGIS.Core.Data.RowCursor cursor = null;
                bool hasRows = false;
                await ArcGIS.Desktop.Framework.Threading.Tasks.QueuedTask.Run(() =>
                {
                    // Passing false asks ArcGIS for a non-recycling cursor, so each Row handed out
                    // stays valid after the cursor moves on.
                    cursor = search(filter, false);
                    hasRows = cursor.MoveNext();
                    // On a non-empty result the cursor stays open; EnumerateRows becomes its owner
                    // and disposes it.
                    if (!hasRows) cursor.Dispose();
                }, System.Threading.Tasks.TaskCreationOptions.None);
                return hasRows ? EnumerateRows(cursor) : System.Linq.Enumerable.Empty<System.Threading.Tasks.Task<ArcGIS.Core.Data.Row>>();
            }

            /// <summary>
            /// Expects a cursor that DoSearch has already moved onto its first row.
            /// </summary>
            private static System.Collections.Generic.IEnumerable<System.Threading.Tasks.Task<ArcGIS.Core.Data.Row>> EnumerateRows(ArcGIS.Core.Data.RowCursor cursor)
            {
                bool hasNext = true;
                // The using inside the iterator disposes the cursor when enumeration ends or when
                // the enumerator is disposed early.
                using (cursor)
                {
                    // hasNext changes only inside the queued task, so each yielded task has to
                    // complete before the enumerator is advanced again. Example with three rows:
                    // task 1 returns row 1 and sets hasNext true, task 2 returns row 2, task 3
                    // returns row 3 and sets it false, and the loop ends.
                    while (hasNext)
                    {
                        yield return ArcGIS.Desktop.Framework.Threading.Tasks.QueuedTask.Run<ArcGIS.Core.Data.Row>(() =>
                        {
                            ArcGIS.Core.Data.Row row = cursor.Current;
                            // Reads Current before advancing, so each task returns the row it
                            // stood on, not the next one.
                            hasNext = cursor.MoveNext();
                            return row;
                        }, System.Threading.Tasks.TaskCreationOptions.None);
                    }
                }
            }

            /// <summary>
            /// View of a RowQueryable as a derived record type; it holds no delegates of its own
            /// and reads the source's private members.
            /// </summary>
            public class CastRowQueryable<TTarget> : ISelectableTable<TTarget>, IRowCount, IAwaitableQuery<TTarget> where TTarget : TRow
            {
                private readonly RowQueryable<TRow> source;

                public CastRowQueryable(RowQueryable<TRow> source)
                {
                    this.source = source;
                }

                public System.Runtime.CompilerServices.TaskAwaiter<System.Collections.Generic.IEnumerable<System.Threading.Tasks.Task<TTarget>>> GetAwaiter2()
                {
                    // Takes the source's TRow items and casts each through object; an item that is
                    // not a TTarget throws InvalidCastException.
                    return AsyncSequenceHelpers.Select<TRow, TTarget>(source, item => (TTarget)(object)item).GetAwaiter2();
                }

                /// <summary>
                /// Delegates to the source, so the result is filtered from TRow items, not from
                /// TTarget ones.
                /// </summary>
                public IAwaitableQuery<TResult> OfType<TResult>()
                {
                    return source.OfType<TResult>();
                }

                /// <summary>
                /// Shares the source's count, since retyping does not change which rows exist.
                /// </summary>
                public IValueAsync<long> RowsCount => source.RowsCount;

                public IAwaitableQuery<TTarget> GetItems(ISourceSettings settings = null)
                {
                    // Unlike GetAwaiter2, this converts each Row straight to TTarget with
                    // ToTypedRow rather than casting TRow items.
                    IAwaitableQuery<ArcGIS.Core.Data.Row> rows = AsyncSequenceHelpers.FromTaskOfTasks<ArcGIS.Core.Data.Row>(source.DoSearch(EnvelopeExtractor.cgqk<ArcGIS.Core.Data.QueryFilter>(settings)), false);
                    return AsyncSequenceHelpers.Select<ArcGIS.Core.Data.Row, TTarget>(rows, row => RowExtensions.ToTypedRow<TTarget>(row));
                }

                public System.Threading.Tasks.Task<ISelectableTable<TTarget>> SelectAsync(ISourceSettings settings = null)
                {
                    return ArcGIS.Desktop.Framework.Threading.Tasks.QueuedTask.Run<ISelectableTable<TTarget>>(() =>
                    {
                        ArcGIS.Core.Data.Selection selection = source.select(EnvelopeExtractor.cgqk<ArcGIS.Core.Data.QueryFilter>(settings), ArcGIS.Core.Data.SelectionOption.OnlyIDs);
                        // The selection is returned as a plain RowQueryable of TTarget, not as
                        // another cast view.
                        return new RowQueryable<TTarget>(selection.Search, selection.Select);
                    }, System.Threading.Tasks.TaskCreationOptions.None);
                }
            }
        }

        /// <summary>
        /// Layer queryable: adds selection counting and a selection write mode, and reports itself
        /// as not editable.
        /// </summary>
        private class RowQueryableWithTime<TRow> : ISelectableTable<TRow>, IRowCount, IAwaitableQuery<TRow>, ILayerQuery<TRow>, ISelectionInfo where TRow : IBaseRecord
        {
            private readonly System.Func<ArcGIS.Core.Data.QueryFilter, ArcGIS.Desktop.Mapping.TimeRange, ArcGIS.Desktop.Mapping.RangeExtent, ArcGIS.Core.CIM.CIMFloorFilterSettings, ArcGIS.Core.Data.RowCursor> search;
            private readonly System.Func<ArcGIS.Core.Data.QueryFilter, ArcGIS.Desktop.Mapping.SelectionCombinationMethod, ArcGIS.Desktop.Mapping.TimeRange, ArcGIS.Desktop.Mapping.RangeExtent, ArcGIS.Core.CIM.CIMFloorFilterSettings, ArcGIS.Core.Data.Selection> select;
            private readonly IValueAsync<long> rowsCount;
            /// <summary>
            /// A separate lazy value counted through select rather than through a search.
            /// </summary>
            private readonly IValueAsync<long> selectionCount;

            public RowQueryableWithTime(System.Func<ArcGIS.Core.Data.QueryFilter, ArcGIS.Desktop.Mapping.TimeRange, ArcGIS.Desktop.Mapping.RangeExtent, ArcGIS.Core.CIM.CIMFloorFilterSettings, ArcGIS.Core.Data.RowCursor> search, System.Func<ArcGIS.Core.Data.QueryFilter, ArcGIS.Desktop.Mapping.SelectionCombinationMethod, ArcGIS.Desktop.Mapping.TimeRange, ArcGIS.Desktop.Mapping.RangeExtent, ArcGIS.Core.CIM.CIMFloorFilterSettings, ArcGIS.Core.Data.Selection> select)
            {
                this.search = search;
                this.select = select;
                // Row counting here reads every row through a cursor instead of asking select for
                // IDs.
                rowsCount = PropertyFactory3.CreateAsync<long>(CountRowsAsync, true);
                selectionCount = PropertyFactory3.CreateAsync<long>(CountSelectionAsync, true);
            }

            public System.Runtime.CompilerServices.TaskAwaiter<System.Collections.Generic.IEnumerable<System.Threading.Tasks.Task<TRow>>> GetAwaiter2()
            {
                // Routes through the ISelectableTable interface because GetItems is implemented
                // explicitly only.
                return ((ISelectableTable<TRow>)this).GetItems(null).GetAwaiter2();
            }

            public IAwaitableQuery<TResult> OfType<TResult>()
            {
                return ((ISelectableTable<TRow>)this).GetItems(null).OfType<TResult>();
            }

            public IValueAsync<long> RowsCount => rowsCount;

            /// <summary>
            /// The ISelectableTable members forward to the ILayerQuery ones so both interfaces
            /// share one code path.
            /// </summary>
            IAwaitableQuery<TRow> ISelectableTable<TRow>.GetItems(ISourceSettings settings)
            {
                return ((ILayerQuery<TRow>)this).GetItems(settings);
            }

            System.Threading.Tasks.Task<ISelectableTable<TRow>> ISelectableTable<TRow>.SelectAsync(ISourceSettings settings)
            {
                // A selection made through ISelectableTable always uses WriteMode.New.
                return ((ILayerQuery<TRow>)this).SelectAsync(settings, WriteMode.New);
            }

            IAwaitableQuery<TRow> ILayerQuery<TRow>.GetItems(ISourceSettings settings)
            {
                IAwaitableQuery<ArcGIS.Core.Data.Row> rows = AsyncSequenceHelpers.FromTaskOfTasks<ArcGIS.Core.Data.Row>(DoSearch(EnvelopeExtractor.cgqk<ArcGIS.Core.Data.QueryFilter>(settings)), false);
                return AsyncSequenceHelpers.Select<ArcGIS.Core.Data.Row, TRow>(rows, row => RowExtensions.ToTypedRow<TRow>(row));
            }

            /// <summary>
            /// SelfInstanceHolder020.fboc maps the WriteMode onto the SelectionCombinationMethod
            /// handed to select.
            /// </summary>
            System.Threading.Tasks.Task<ISelectableTable<TRow>> ILayerQuery<TRow>.SelectAsync(ISourceSettings settings, WriteMode mode)
            {
                return ArcGIS.Desktop.Framework.Threading.Tasks.QueuedTask.Run<ISelectableTable<TRow>>(() =>
                {
                    // Time range, range extent and floor filter are always passed as null.
                    ArcGIS.Core.Data.Selection selection = select(EnvelopeExtractor.cgqk<ArcGIS.Core.Data.QueryFilter>(settings), SelfInstanceHolder020.fboc(mode), null, null, null);
                    // The new instance's delegates ignore their time, extent, floor and
                    // combination arguments and query the Selection directly, always with OnlyIDs.
                    return new RowQueryableWithTime<TRow>(
                        (filter, timeRange, rangeExtent, floorFilter) => selection.Search(filter, false),
                        (filter, method, timeRange, rangeExtent, floorFilter) => selection.Select(filter, ArcGIS.Core.Data.SelectionOption.OnlyIDs));
                }, System.Threading.Tasks.TaskCreationOptions.None);
            }

            public IValueAsync<long> SelectionCount => selectionCount;

            /// <summary>
            /// Always false, for this instance and for every selection made from it.
            /// </summary>
            bool ISelectionInfo.IsEditable => false;



            /// <summary>
            /// Works as RowQueryable.DoSearch, except that the layer search gets null time range,
            /// range extent and floor filter.
            /// </summary>
            private async System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<System.Threading.Tasks.Task<ArcGIS.Core.Data.Row>>> DoSearch(ArcGIS.Core.Data.QueryFilter filter)
            {
                ArcGIS.Core.Data.RowCursor cursor = null;
                bool hasRows = false;
                await ArcGIS.Desktop.Framework.Threading.Tasks.QueuedTask.Run(() =>
                {
                    cursor = search(filter, null, null, null);
                    hasRows = cursor.MoveNext();
                    if (!hasRows) cursor.Dispose();
                }, System.Threading.Tasks.TaskCreationOptions.None);
                return hasRows ? EnumerateRows(cursor) : System.Linq.Enumerable.Empty<System.Threading.Tasks.Task<ArcGIS.Core.Data.Row>>();
            }

            /// <summary>
            /// Same contract as RowQueryable.EnumerateRows: the cursor must already be on its first
            /// row, and each yielded task must finish before the next step.
            /// </summary>
            private static System.Collections.Generic.IEnumerable<System.Threading.Tasks.Task<ArcGIS.Core.Data.Row>> EnumerateRows(ArcGIS.Core.Data.RowCursor cursor)
            {
                bool hasNext = true;
                using (cursor)
                {
                    while (hasNext)
                    {
                        yield return ArcGIS.Desktop.Framework.Threading.Tasks.QueuedTask.Run<ArcGIS.Core.Data.Row>(() =>
                        {
                            ArcGIS.Core.Data.Row row = cursor.Current;
                            hasNext = cursor.MoveNext();
                            return row;
                        }, System.Threading.Tasks.TaskCreationOptions.None);
                    }
                }
            }

            /// <summary>
            /// Counts by fetching every row on a search with a fresh QueryFilter prepared by
            /// SelfHolder1852.duxg, so cost grows with row count.
            /// </summary>
            private async System.Threading.Tasks.Task<long> CountRowsAsync()
            {
                ArcGIS.Core.Data.QueryFilter filter = new ArcGIS.Core.Data.QueryFilter();
                SelfHolder1852.duxg(filter, string.Empty);
                long count = 0;
                // Each task is awaited before the loop moves on, which keeps the per-row order
                // that EnumerateRows needs.
                foreach (System.Threading.Tasks.Task<ArcGIS.Core.Data.Row> task in await DoSearch(filter))
                {
                    await task;
                    count++;
                }
                return count;
            }

            /// <summary>
            /// Runs CountSelection on the QueuedTask, since select must be called there.
            /// </summary>
            private System.Threading.Tasks.Task<long> CountSelectionAsync()
            {
                return ArcGIS.Desktop.Framework.Threading.Tasks.QueuedTask.Run<long>(CountSelection, System.Threading.Tasks.TaskCreationOptions.None);
            }

            private long CountSelection()
            {
                // Runs select with an empty QueryFilter and SelectionCombinationMethod.And, and
                // passes the Selection to InstanceHolder06412.dtbe.
                return InstanceHolder06412.dtbe(select(new ArcGIS.Core.Data.QueryFilter(), ArcGIS.Desktop.Mapping.SelectionCombinationMethod.And, null, null, null));
            }

            /// <summary>
            /// Cast view of a layer queryable; like CastRowQueryable it reads the source's private
            /// delegates and DoSearch.
            /// </summary>
            public class CastRowQueryableWithTime<TTarget> : ISelectableTable<TTarget>, IRowCount, IAwaitableQuery<TTarget> where TTarget : TRow
            {
                private readonly RowQueryableWithTime<TRow> source;

                public CastRowQueryableWithTime(RowQueryableWithTime<TRow> source)
                {
                    this.source = source;
                }

                public System.Runtime.CompilerServices.TaskAwaiter<System.Collections.Generic.IEnumerable<System.Threading.Tasks.Task<TTarget>>> GetAwaiter2()
                {
                    // Casts each TRow through object, so a row of another subtype throws
                    // InvalidCastException when it is read.
                    return AsyncSequenceHelpers.Select<TRow, TTarget>(source, item => (TTarget)(object)item).GetAwaiter2();
                }

                public IAwaitableQuery<TResult> OfType<TResult>()
                {
                    return source.OfType<TResult>();
                }

                public IValueAsync<long> RowsCount => source.RowsCount;

                IAwaitableQuery<TTarget> ISelectableTable<TTarget>.GetItems(ISourceSettings settings)
                {
                    // Converts each Row straight to TTarget with ToTypedRow, not by casting TRow
                    // items.
                    IAwaitableQuery<ArcGIS.Core.Data.Row> rows = AsyncSequenceHelpers.FromTaskOfTasks<ArcGIS.Core.Data.Row>(source.DoSearch(EnvelopeExtractor.cgqk<ArcGIS.Core.Data.QueryFilter>(settings)), false);
                    return AsyncSequenceHelpers.Select<ArcGIS.Core.Data.Row, TTarget>(rows, row => RowExtensions.ToTypedRow<TTarget>(row));
                }

                System.Threading.Tasks.Task<ISelectableTable<TTarget>> ISelectableTable<TTarget>.SelectAsync(ISourceSettings settings)
                {
                    return ArcGIS.Desktop.Framework.Threading.Tasks.QueuedTask.Run<ISelectableTable<TTarget>>(() =>
                    {
                        // Always combines with SelectionCombinationMethod.New, whatever mode the
                        // source would use, and passes null time range, extent and floor filter.
                        ArcGIS.Core.Data.Selection selection = source.select(EnvelopeExtractor.cgqk<ArcGIS.Core.Data.QueryFilter>(settings), ArcGIS.Desktop.Mapping.SelectionCombinationMethod.New, null, null, null);
                        return new RowQueryableWithTime<TTarget>(
                            (filter, timeRange, rangeExtent, floorFilter) => selection.Search(filter, false),
                            (filter, method, timeRange, rangeExtent, floorFilter) => selection.Select(filter, ArcGIS.Core.Data.SelectionOption.OnlyIDs));
                    }, System.Threading.Tasks.TaskCreationOptions.None);
                }
            }
        }
    }
}
