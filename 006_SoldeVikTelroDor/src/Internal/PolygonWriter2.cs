/*
 * Collects point geometries tagged with a long id, gives them to a FeatureBlockSource with an
 * extent and boundary segments, and streams back polygons paired with ids. AddGeometry builds up
 * points in a list, and Flush hands them over in one batch. ClipSegments sets the envelope and
 * supplies the segment data. EnumeratePolygons reads the source's results lazily and applies the
 * spatial reference set through SetSpatialReference. The constructor's progress callback lives in
 * a WriterContext so the block source can consult it while it works, and Dispose releases the
 * source once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class PolygonWriter2 : IDisposable
    {
        /// <summary>
        /// Holds the native-side state for the whole run; Flush, ClipSegments and the polygon
        /// enumerator all go through it, and Dispose(bool) releases it.
        /// </summary>
        private readonly FeatureBlockSource blockSource;

        /// <summary>
        /// Each entry pairs a point with the id of the geometry it came from; nothing reaches the
        /// block source until Flush.
        /// </summary>
        private readonly List<PositionedItem<Point>> points;

        /// <summary>
        /// Read by the enumerator on every MoveNext rather than when EnumeratePolygons is called,
        /// so it must be set before iteration; if it is never set it stays null.
        /// </summary>
        private SpatialReference spatialReference;

        /// <summary>
        /// Keeps Dispose(bool) from releasing the block source more than once.
        /// </summary>
        private bool disposed;

        public PolygonWriter2(PinnedSnapshotWriter.ProgressCallback b)
        {
            points = SingletonHolder4814.xty();
            // The context keeps the caller's callback, and its IsEnabled method becomes the
            // ProgressNotifier given to the block source, so progress checks by the source reach
            // b.
            PolygonWriter2.WriterContext context = SingletonHolder4824.xua();
            context.source = b;
            blockSource = SingletonHolder4834.xuc(new ProgressNotifier(context.IsEnabled));
        }

        public void SetSpatialReference(SpatialInput b)
        {
            spatialReference = SingletonHolder2904.xfg(b);
        }

        /// <summary>
        /// Only Multipoint and MapPoint inputs add points; any other geometry type is ignored
        /// without error. Every extracted point carries b, so a three-point multipoint added with
        /// id 7 yields three entries all tagged 7.
        /// </summary>
        public void AddGeometry(long b, Geometry k)
        {
            Multipoint multipoint = k as Multipoint;
            if (multipoint != null)
            {
                int num = PartCounter.Count(multipoint);
                for (int i = 0; i < num; i++)
                {
                    MapPoint item = SingletonHolder539.Invoke(MultipointPointsGetter.GetPoints(multipoint), i);
                    points.Add(SingletonHolder4844.Create(SingletonHolder1964.wya(item), b));
                }
            }
            else
            {
                MapPoint mapPoint = k as MapPoint;
                if (mapPoint != null)
                {
                    points.Add(SingletonHolder4844.Create(SingletonHolder1964.wya(mapPoint), b));
                }
            }
        }

        public void Flush()
        {
            SingletonHolder4854.xug(blockSource, points);
        }

        /// <summary>
        /// The envelope goes to the source first. k is then converted into the base polyline, and
        /// each array in p is converted the same way and passed with that same polyline to wyw, in
        /// enumeration order. The int returned comes straight from the source.
        /// </summary>
        public int ClipSegments(Envelope b, Segment[] k, IEnumerable<Segment[]> p)
        {
            FeatureBlockSource source = blockSource;
            Envelope2 envelope = SingletonHolder2004.wyi(b);
            SingletonHolder4864.xui(source, envelope);
            PolylineGeometry polyline = SingletonHolder4874.CreatePolyline((from v in k
                                                                 select GeometryExtensions2.ToSegmentData(v)).ToArray());
            // p is optional; when it is null the polyline holds only the data from k.
            if (p != null)
            {
                using IEnumerator<Segment[]> enumerator = SingletonHolder4884.xum(p);
                while (EnumeratorMoveNext2.MoveNext(enumerator))
                {
                    Segment[] current = SingletonHolder4894.xuo(enumerator);
                    SingletonHolder2074.wyw(polyline, (from v in current
                                                       select GeometryExtensions2.ToSegmentData(v)).ToArray());
                }
            }
            return SingletonHolder4904.xuq(blockSource, polyline);
        }

        /// <summary>
        /// Does no work against the block source here: the returned enumerator starts at -2 and
        /// only opens the source's results on its first MoveNext.
        /// </summary>
        [System.Runtime.CompilerServices.IteratorStateMachine(typeof(PolygonEnumerator))]
        public IEnumerable<(Polygon, long)> EnumeratePolygons()
        {
            PolygonEnumerator enumerator = SingletonHolder4914.xus(-2);
            enumerator.owner = this;
            return enumerator;
        }

        private void Dispose(bool b)
        {
            if (!disposed)
            {
                // The block source is released only on the explicit path (b true); the flag is set
                // either way.
                if (b)
                {
                    SingletonHolder2994.xfy(blockSource);
                }
                disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Captures the callback so it outlives the constructor and can be called later through
        /// IsEnabled.
        /// </summary>
        internal sealed class WriterContext
        {
            public PinnedSnapshotWriter.ProgressCallback source;

            public WriterContext()
            {
            }

            /// <summary>
            /// Passes the int to the stored callback through xuw and returns its answer.
            /// </summary>
            internal bool IsEnabled(int b)
            {
                return SingletonHolder4934.xuw(source, b);
            }
        }

        /// <summary>
        /// Iterator over (polygon, id) pairs driven by an integer state: -2 created but not yet
        /// requested, 0 handed out and ready to start, -3 walking the source's results, 1 just
        /// yielded a pair, -1 closed.
        /// </summary>
        internal sealed class PolygonEnumerator : IEnumerable<(Polygon, long)>, IEnumerable, IEnumerator<(Polygon, long)>, IEnumerator, IDisposable
        {
            private int state;

            private (Polygon, long) current;

            /// <summary>
            /// GetEnumerator reuses this instance only when it is asked on the creating thread
            /// while still at -2.
            /// </summary>
            private int initialThreadId;

            public PolygonWriter2 owner;

            /// <summary>
            /// The source's result sequence; it is opened on the first MoveNext and set to null
            /// once the sequence ends.
            /// </summary>
            private IEnumerator<PositionedItem<PolylineGeometry>> enumerator;

            [System.Diagnostics.DebuggerHidden]
            public PolygonEnumerator(int b)
            {
                state = b;
                initialThreadId = StateStampSource.GetCurrentThreadId();
            }

            [System.Diagnostics.DebuggerHidden]
            void IDisposable.Dispose()
            {
                // Only states -3 and 1 hold an open result enumerator, so disposing in any other
                // state does nothing.
                int num = state;
                if (num == -3 || num == 1)
                {
                    try
                    {
                    }
                    finally
                    {
                        ReleaseEnumerator();
                    }
                }
            }

            bool IEnumerator.MoveNext()
            {
                try
                {
                    PolygonWriter2 writer = owner;
                    switch (state)
                    {
                        default:
                            return false;
                        // First step: state is -1 while the source's results are opened for the
                        // owning writer, so a failure there leaves the iterator closed rather than
                        // half-started.
                        case 0:
                            state = -1;
                            enumerator = SingletonHolder4954.xva(writer.blockSource).GetEnumerator();
                            state = -3;
                            break;
                        // Resumes after a pair was yielded and fetches the next one.
                        case 1:
                            state = -3;
                            break;
                    }
                    if (EnumeratorMoveNext2.MoveNext(enumerator))
                    {
                        PolylineGeometry polyline = null;
                        long id = 0;
                        // Each result item is split into its polyline and the id that travelled
                        // with it from AddGeometry.
                        SingletonHolder4964.xvc(enumerator.Current, ref polyline, ref id);
                        Polygon polygon = SingletonHolder2984.xfw(polyline);
                        // The writer's spatial reference is applied at this point, so changing it
                        // mid-iteration affects only the polygons that follow.
                        current = (PolygonWriter.Create(polygon, writer.spatialReference), id);
                        state = 1;
                        return true;
                    }
                    // The sequence is exhausted, so cleanup runs and the field is cleared before
                    // false is returned.
                    ReleaseEnumerator();
                    enumerator = null;
                    return false;
                }
                catch
                {
                    // Any failure runs cleanup before the exception propagates.
                    ((IDisposable)this).Dispose();
                    throw;
                }
            }

            private void ReleaseEnumerator()
            {
                // State is set to -1 before the inner enumerator is disposed, so the iterator
                // already reads as closed if that disposal throws.
                state = -1;
                if (enumerator != null)
                {
                    EnumeratorDisposer.nfj(enumerator);
                }
            }

            [System.Diagnostics.DebuggerHidden]
            void IEnumerator.Reset()
            {
                // Restarting isn't supported; call EnumeratePolygons again for another pass.
                throw NotSupportedFactory.Create();
            }

            (Polygon, long) IEnumerator<(Polygon, long)>.Current
            {
                [System.Diagnostics.DebuggerHidden]
                get
                {
                    return current;
                }
            }

            object IEnumerator.Current
            {
                [System.Diagnostics.DebuggerHidden]
                get
                {
                    return current;
                }
            }

            [System.Diagnostics.DebuggerHidden]
            IEnumerator<(Polygon, long)> IEnumerable<(Polygon, long)>.GetEnumerator()
            {
                // A second foreach, or a call from another thread, gets a fresh enumerator at
                // state 0 bound to the same writer, and that enumerator asks the source for its
                // results again.
                if (state == -2 && initialThreadId == StateStampSource.GetCurrentThreadId())
                {
                    state = 0;
                    return this;
                }
                PolygonEnumerator result = SingletonHolder4914.xus(0);
                result.owner = owner;
                return result;
            }

            [System.Diagnostics.DebuggerHidden]
            IEnumerator IEnumerable.GetEnumerator()
            {
                return ((IEnumerable<(Polygon, long)>)this).GetEnumerator();
            }
        }
    }
}
