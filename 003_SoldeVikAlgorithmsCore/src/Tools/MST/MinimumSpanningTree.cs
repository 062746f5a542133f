/*
 * Streams points one at a time to a minimum spanning tree builder and collects what it returns as
 * a single polyline. AddGeometries stores a point enumerator and registers GetNextGeometry as the
 * builder's accessor. Process then serializes a header of version, a fixed value, the envelope and
 * the point count, and passes it to the builder. The builder obtains points by calling
 * GetNextGeometry, which pins each serialized point until the next call or disposal.
 * GetResultGeometry drains the builder's results, and Finish or Dispose releases the builder and
 * the last pinned buffer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using SoldeVik.Algorithms.Core.Geometry;
using SoldeVik.Algorithms.Core.Tools.Utilities;
using SoldeVik.Algorithms.Core.Utilities;

namespace SoldeVik.Algorithms.Core.Tools.MST
{
    /// <summary>
    /// This is the preprocessor wrapper class for the "Minimum Spanning Tree" functionality. See the XTools.Algorithms.Core.Tools.MST.MinimumSpanningTreeBuilder class for a key guide to usage.
    /// </summary>
    public sealed class MinimumSpanningTree : IDisposable
    {
        /// <summary>
        /// This delegate can be assigned to a method that will check for user cancellations. It is included in the algorithm processing methods.
        /// </summary>
        /// <param name="percents"></param>
        public delegate bool CancellationDelegate(int percents);
        /// <summary>
        /// Bytes of the most recently served point; _gcHandle pins this array, and its address is
        /// what GetNextGeometry returns.
        /// </summary>
        private byte[] _buffer;
        private const long _version = 1;
        private CancellationDelegate _progressor;
        /// <summary>
        /// At most one buffer is pinned at a time, because each new point frees the previous handle
        /// before allocating the next.
        /// </summary>
        private GCHandle _gcHandle;
        /// <summary>
        /// Created once and reused, so repeated AddGeometries calls register the same delegate
        /// instance and this object keeps it referenced.
        /// </summary>
        private Native.GetNextGeometryDelegate _getNextGeometryDelegate;
        private IEnumerator<Geometry.Point> _geometryEnumerator;
        /// <summary>
        /// Declared as the base PolylineFromPointsBuilder, but created here as a
        /// MinimumSpanningTreeBuilder.
        /// </summary>
        private PolylineFromPointsBuilder _builder = new MinimumSpanningTreeBuilder();

        /// <summary>
        /// Creates a Minimum Spanning Tree object.
        /// </summary>
        public MinimumSpanningTree()
        {
        }

        /// <summary>
        /// Creates a Minimum Spanning Tree object with the specified CancellationDelegate method.
        /// </summary>
        /// <param name="progressor"></param>
        public MinimumSpanningTree(CancellationDelegate progressor)
        {
            _progressor = progressor;
        }

        private void SetAccessor()
        {
            if (_getNextGeometryDelegate == null)
            {
                _getNextGeometryDelegate = new Native.GetNextGeometryDelegate(GetNextGeometry);
            }

            _builder.SetAccessor(_getNextGeometryDelegate);
        }

        /// <summary>
        /// Sets the Points that the Minimum Spanning Tree will track.
        /// </summary>
        /// <param name="points"></param>
        public void AddGeometries(IEnumerable<Geometry.Point> points)
        {
            _geometryEnumerator = points.GetEnumerator();
            // Registered only after the enumerator is set, because GetNextGeometry reads
            // _geometryEnumerator on every call.
            SetAccessor();
        }

        /// <summary>
        /// Processes all the Points that have been added via the AddGeometries method.
        /// </summary>
        /// <param name="pointCount"></param>
        /// <param name="envelope"></param>
        /// <returns></returns>
        public int Process(long pointCount, Geometry.Envelope envelope)
        {
            // A null envelope returns 0 without calling the builder, so nothing is preprocessed.
            if (envelope == null)
            {
                return 0;
            }

            // Seven longs in this order: version, the fixed value 8 * 3 (24), XMin, YMin, XMax,
            // YMax, point count.
            var attributes = new long[2 + 5];
            attributes[0] = _version;
            attributes[1] = 8 * 3;
            // DoubleToInt64Bits keeps each coordinate's exact IEEE 754 bit pattern in a long slot,
            // for example XMin 1.0 becomes 0x3FF0000000000000, so no precision is lost.
            attributes[2] = BitConverter.DoubleToInt64Bits(envelope.XMin);
            attributes[3] = BitConverter.DoubleToInt64Bits(envelope.YMin);
            attributes[4] = BitConverter.DoubleToInt64Bits(envelope.XMax);
            attributes[5] = BitConverter.DoubleToInt64Bits(envelope.YMax);
            attributes[6] = pointCount;
            // BinaryWriter writes each long as 8 little-endian bytes, so the header is 56 bytes
            // with the point count at offset 48.
            using (var memoryStream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(memoryStream))
                {
                    for (var index = 0; index < attributes.Length; index++)
                    {
                        writer.Write(attributes[index]);
                    }

                    // The builder's return value is handed straight back to the caller.
                    return _builder.Preprocess(memoryStream.ToArray(), CancellationCheck);
                }
            }
        }

        /// <summary>
        /// Passed to the builder as its cancellation check; it returns true for every percentage.
        /// </summary>
        private bool CancellationCheck(int percents)
        {
            return true;
        }

        private IntPtr GetNextGeometry()
        {
            // IntPtr.Zero is returned once the enumerator runs out, telling the caller that no
            // point is left.
            if (!_geometryEnumerator.MoveNext())
            {
                return IntPtr.Zero;
            }

            var point = _geometryEnumerator.Current;
            using (var memoryStream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(memoryStream))
                {
                    // The point's byte layout is set by the Write overload or extension used for
                    // Point.
                    writer.Write(point);
                    // Kept in a field, so the array is referenced by this object as well as by the
                    // pinned handle.
                    _buffer = memoryStream.ToArray();
                }
            }

            // Free the current GCHandle
            if (_gcHandle.IsAllocated)
            {
                _gcHandle.Free();
            }
            // Allocate the buffer to keep pointer alive
            _gcHandle = GCHandle.Alloc(_buffer, GCHandleType.Pinned);
            // The address stays valid only until the next call frees this handle or Dispose runs,
            // so it must not be held longer.
            return Marshal.UnsafeAddrOfPinnedArrayElement(_buffer, 0);
        }

        /// <summary>
        /// Process results into a Polyline collection.
        /// </summary>
        /// <returns></returns>
        public Polyline GetResultGeometry()
        {
            IXTGeometry geometry = default(IXTGeometry);
            Polyline polyline = new Polyline();

            // Asks the builder for results until it returns null, unwrapping each as a Polyline
            // and appending its segment arrays as separate parts; with no results an empty
            // Polyline is returned.
            while ((geometry = _builder.GetResultGeometry(typeof(GeometryWrapper), CancellationCheck)) != null)
            {
                foreach (Segment[] segmentArray in geometry.GetGeometry<Polyline>().Parts)
                {
                    polyline.AddPart(segmentArray);
                }
            }
            return polyline;
        }

        /// <summary>
        /// Finalizes Object. 
        /// </summary>
        public void Finish()
        {
            // Only the builder is disposed here; the pinned point buffer is released only by
            // Dispose.
            _builder?.Dispose();
        }

        /// <summary>
        /// Disposes Object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this); //Dispose(false) will not be called
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The builder is released first, then the last pinned point buffer is unpinned.
                Finish();
                if (_gcHandle.IsAllocated)
                {
                    _gcHandle.Free();
                }
            }
        }
    }
}
