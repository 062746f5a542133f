/*
 * Lazily yields polyline sample points by thinning a pre-placed grid. On the first MoveNext it
 * builds cells with points and counts those inside the polyline. It then repeatedly pushes all
 * points outward from the extent centre until no more than length remain inside, and finally
 * yields the points of the inside cells in list order. The states are -2 for a fresh enumerable, 0
 * started, -3 walking the cells, 1 just yielded and -1 finished. A zero length yields nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed partial class FeatureGenerator2
    {
        internal sealed class SegmentFeatureEnumerator : IEnumerable<Point>, IEnumerable, IEnumerator<Point>, IEnumerator, IDisposable
        {
            private int state;

            private Point current;

            private int initialThreadId;

            private long length;

            public long Length;

            public FeatureGenerator2 owner;

            private PolylineGeometry source;

            public PolylineGeometry Source;

            /// <summary>
            /// Walks the cells still flagged inside. It is opened in state -3 and must be disposed
            /// when iteration ends or is abandoned.
            /// </summary>
            private IEnumerator<LayerEntry> cellEnumerator;

            Point IEnumerator<Point>.Current
            {
                [DebuggerHidden]
                get
                {
                    return current;
                }
            }

            object IEnumerator.Current
            {
                [DebuggerHidden]
                get
                {
                    return current;
                }
            }

            [DebuggerHidden]
            public SegmentFeatureEnumerator(int initialState)
            {
                state = initialState;
                initialThreadId = StateStampSource.GetCurrentThreadId();
            }

            /// <summary>
            /// Only states -3 and 1 have an open cell walk to release; the other states have
            /// nothing to clean up.
            /// </summary>
            [DebuggerHidden]
            void IDisposable.Dispose()
            {
                int currentState = state;
                if (currentState == -3 || currentState == 1)
                {
                    ReleaseCellEnumerator();
                }
            }

            bool IEnumerator.MoveNext()
            {
                bool completed = false;
                try
                {
                    int currentState = state;
                    FeatureGenerator2 generator = owner;
                    if (currentState == 0)
                    {
                        state = -1;
                        // A length of 0 ends at once, without building any cells.
                        if (length == 0L)
                        {
                            completed = true;
                            return false;
                        }
                        Envelope2 extent = PolylineReader.GetExtent(generator.context);
                        List<LayerEntry> cells = generator.CreatePolylineCells(source, length);
                        int insideCount = generator.CountInsideEntries(source, cells);
                        Point center = PointFactory.Create();
                        // The scaling centre is the middle of the context extent, the same extent
                        // the grid is laid over.
                        PointXWriter.SetX(center, (DescriptorKeyReader.GetXMin(extent) + FieldReaderA.GetXMax(extent)) / 2.0);
                        PointYWriter.SetY(center, (FieldReader.GetYMin(extent) + FieldReaderB.GetYMax(extent)) / 2.0);
                        double maxDistance = MaxDistance(center, cells);
                        double height = FieldReaderB.GetYMax(extent) - FieldReader.GetYMin(extent);
                        double width = FieldReaderA.GetXMax(extent) - DescriptorKeyReader.GetXMin(extent);
                        // The initial step is half the extent diagonal minus the farthest point's
                        // distance, plus twice the tolerance. Example: an 8 by 6 extent has
                        // half-diagonal 5, so with maxDistance 4 and tolerance 0.1 the step is
                        // 1.2.
                        double step = SingletonHolder0392.rsj((height * height + width * width) / 4.0) - maxDistance + 2.0 * ToleranceReader.GetTolerance(generator.context);
                        long difference = insideCount - length;
                        int previousCount = insideCount;
                        double factor = 1.1;
                        // Each pass moves all points outward and recounts. The loop only runs
                        // while insideCount exceeds length, so difference is positive and
                        // direction is +1 on every pass.
                        while (insideCount > length)
                        {
                            int direction = SignHelper.Sign(difference);
                            ScaleEntries(center, cells, maxDistance, step, direction);
                            insideCount = generator.CountInsideEntries(source, cells);
                            difference = insideCount - length;
                            if (direction != SignHelper.Sign(difference))
                            {
                                step /= 2.0;
                            }
                            // When a pass changes nothing, the step grows by factor and factor
                            // itself grows by 10% (1.1, then 1.21). After progress, factor shrinks
                            // by 10% and is reset to 1.1 whenever that takes it below 1; for
                            // example, 1.1 becomes 0.99 and is reset to 1.1.
                            if (previousCount == insideCount)
                            {
                                step *= factor;
                                factor *= 1.1;
                            }
                            else
                            {
                                previousCount = insideCount;
                                factor *= 0.9;
                                if (factor < 1.0)
                                {
                                    factor = 1.1;
                                }
                            }
                        }
                        // The cached filter selects cells whose inside flag was set by the last
                        // count. The number yielded therefore equals the final insideCount, which
                        // is never above length.
                        Func<LayerEntry, bool> filter = PredicateCache.MatchFilter;
                        if (filter == null)
                        {
                            filter = (LayerEntry entry) => EntryFlagReader.IsInside(entry);
                            PredicateCache.MatchFilter = filter;
                        }
                        cellEnumerator = EntrySequenceEnumerator.GetEnumerator(cells.Where(filter));
                        state = -3;
                    }
                    else if (currentState == 1)
                    {
                        state = -3;
                    }
                    else
                    {
                        completed = true;
                        return false;
                    }
                    // Each call advances the inside-cell walk and yields that cell's stored point.
                    // When the walk runs out, it is released and later calls return false.
                    if (EnumeratorMoveNext2.MoveNext(cellEnumerator))
                    {
                        current = EntryPointReader.GetPoint(EntryEnumeratorCurrent.Get(cellEnumerator));
                        state = 1;
                        completed = true;
                        return true;
                    }
                    ReleaseCellEnumerator();
                    cellEnumerator = null;
                    completed = true;
                    return false;
                }
                finally
                {
                    // If an exception escapes before completed is set, the enumerator is disposed
                    // so the cell walk does not stay open.
                    if (!completed)
                    {
                        ((IDisposable)this).Dispose();
                    }
                }
            }

            /// <summary>
            /// Marks the enumerator finished and disposes the cell walk if one was opened.
            /// </summary>
            private void ReleaseCellEnumerator()
            {
                state = -1;
                if (cellEnumerator != null)
                {
                    EnumeratorDisposer.Dispose(cellEnumerator);
                }
            }

            [DebuggerHidden]
            void IEnumerator.Reset()
            {
                throw NotSupportedFactory.Create();
            }

            [DebuggerHidden]
            IEnumerator<Point> IEnumerable<Point>.GetEnumerator()
            {
                SegmentFeatureEnumerator enumerator;
                // The enumerable hands itself out once, on the creating thread, while still in
                // state -2. Any other call gets a new enumerator with the same owner.
                if (state == -2 && initialThreadId == StateStampSource.GetCurrentThreadId())
                {
                    state = 0;
                    enumerator = this;
                }
                else
                {
                    enumerator = SegmentEnumeratorFactory.Create(0);
                    enumerator.owner = owner;
                }
                enumerator.source = Source;
                enumerator.length = Length;
                return enumerator;
            }

            [DebuggerHidden]
            IEnumerator IEnumerable.GetEnumerator()
            {
                return ((IEnumerable<Point>)this).GetEnumerator();
            }
        }
    }
}
