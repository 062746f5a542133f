/*
 * Lazily yields the extent-based points, one per MoveNext. State -2 marks a fresh enumerable, 0 a
 * started enumerator without cells, 1 one that has just yielded, and -1 a running or finished one.
 * The first MoveNext builds the grid. Later calls report progress, then pick an unused cell at
 * random, draw its point and bump its use count until length points exist.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed partial class FeatureGenerator2
    {
        internal sealed class GeneratedFeatureEnumerator : IEnumerable<Point>, IEnumerable, IEnumerator<Point>, IEnumerator, IDisposable
        {
            private int state;

            private Point current;

            private int initialThreadId;

            public FeatureGenerator2 owner;

            private Envelope2 source;

            /// <summary>
            /// The public inputs are copied into the private fields when an enumerator is handed
            /// out, so reassigning them afterwards does not reach a running enumeration.
            /// </summary>
            public Envelope2 Source;

            private long length;

            public long Length;

            private ProgressNotifier progress;

            public ProgressNotifier ProgressTarget;

            private List<LayerEntry> cells;

            /// <summary>
            /// Use count per cell, index-aligned with cells; 0 means the cell is still free.
            /// </summary>
            private int[] cellUsage;

            private int generated;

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
            public GeneratedFeatureEnumerator(int initialState)
            {
                state = initialState;
                initialThreadId = StateStampSource.GetCurrentThreadId();
            }

            [DebuggerHidden]
            void IDisposable.Dispose()
            {
            }

            bool IEnumerator.MoveNext()
            {
                int currentState = state;
                FeatureGenerator2 generator = owner;
                if (currentState == 0)
                {
                    state = -1;
                    cells = generator.CreateEnvelopeCells(source, length);
                    cellUsage = new int[EntryListCount.Get(cells)];
                    generated = 0;
                }
                else
                {
                    if (currentState != 1)
                    {
                        return false;
                    }
                    state = -1;
                    // Progress is the share already generated, reported before the next point is
                    // drawn: length 200 after 50 points gives 25.
                    double percent = (double)generated * 100.0 / (double)length;
                    ProgressNotifier notifier = progress;
                    if (notifier != null)
                    {
                        KeyFilter.yic(notifier, SharedInstanceHolder448.ToProgressValue(percent));
                    }
                }
                if (generated >= length)
                {
                    return false;
                }
                int index = generator.PickCellIndex(cellUsage);
                // When all cells are used, the grid is rebuilt for just the points still missing
                // and the pick is repeated.
                if (index < 0)
                {
                    cells = generator.CreateEnvelopeCells(source, length - generated);
                    cellUsage = new int[EntryListCount.Get(cells)];
                    index = generator.PickCellIndex(cellUsage);
                }
                Point point = generator.CreateCellPoint(EntryListItem.Get(cells, index), source);
                cellUsage[index]++;
                generated = generated + 1;
                current = point;
                state = 1;
                return true;
            }

            [DebuggerHidden]
            void IEnumerator.Reset()
            {
                throw NotSupportedFactory.Create();
            }

            [DebuggerHidden]
            IEnumerator<Point> IEnumerable<Point>.GetEnumerator()
            {
                GeneratedFeatureEnumerator enumerator;
                // The enumerable hands itself out once, on the creating thread, while still in
                // state -2. Any other call gets a new enumerator with the same owner.
                if (state == -2 && initialThreadId == StateStampSource.GetCurrentThreadId())
                {
                    state = 0;
                    enumerator = this;
                }
                else
                {
                    enumerator = GeneratedEnumeratorFactory.Create(0);
                    enumerator.owner = owner;
                }
                enumerator.source = Source;
                enumerator.length = Length;
                enumerator.progress = ProgressTarget;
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
