/*
 * Streams points to a FindClustersBuilder and returns the cluster IDs it computes. AddGeometries
 * stores the point enumerator and registers GetNextGeometry as the builder's accessor. Process
 * serializes a header of version, flexibility, a fixed value, the envelope and the point count,
 * then starts preprocessing with the Clusters algorithm. The builder obtains each point through
 * GetNextGeometry, which pins a fresh byte array per point and frees the previous one.
 * GetClustersIDs reads the result, and Dispose or the finalizer finishes the builder and unpins
 * the last buffer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using SoldeVik.Algorithms.Core.Geometry;
using SoldeVik.Algorithms.Core.Utilities;

namespace SoldeVik.Algorithms.Core.Tools.FindClusters
{
    /// <summary>
    /// This is the preprocessor wrapper class for the "Find Clusters" functionality. See the FindClustersBuilder class for a key guide to usage.
    /// </summary>
    public sealed class FindClusters : IDisposable
    {
        /// <summary>
        /// Owned by this object; explicit disposal calls its Finish.
        /// </summary>
        private FindClustersBuilder _findClustersBuilder = new FindClustersBuilder();
        private readonly Dictionary<object, int> _clusterDictionary = new Dictionary<object, int>();
        private CancellationDelegate _progressor;
        /// <summary>
        /// Pins only the latest point buffer, which is a local array referenced through this handle
        /// alone.
        /// </summary>
        private GCHandle _gcHandle;
        private Native.GetNextGeometryDelegate _getNextGeometryDelegate;
        private IEnumerator<Geometry.Point> _geometryEnumerator;
        /// <summary>
        /// Set once cleanup has run, so further Dispose calls and the finalizer do nothing.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// This delegate can be assigned to a method that will check for user cancellations. It is included in the algorithm processing methods.
        /// </summary>
        /// <param name="percents"></param>
        public delegate bool CancellationDelegate(int percents);
        private const long _version = 1;

        private void SetAccessor()
        {
            if (_getNextGeometryDelegate == null)
            {
                // Created once and reused, so this object keeps the delegate referenced for its
                // whole lifetime.
                _getNextGeometryDelegate = new Native.GetNextGeometryDelegate(GetNextGeometry);
            }

            _findClustersBuilder.SetAccessor(_getNextGeometryDelegate);
        }

        /// <summary>
        /// Sets the Points that the cluster search will track.
        /// </summary>
        /// <param name="points"></param>
        public void AddGeometries(IEnumerable<Point> points)
        {
            _geometryEnumerator = points.GetEnumerator();
            // Registered after the enumerator is set, because GetNextGeometry reads it on each
            // call.
            SetAccessor();
        }

        /// <summary>
        /// Processes all the Points that have been added via the AddGeometries method.
        /// </summary>
        /// <param name="pointCount"></param>
        /// <param name="flexibility"></param>
        /// <param name="envelope"></param>
        /// <returns></returns>
        public int Process(long pointCount, double flexibility, Envelope envelope)
        {
            // A null envelope returns 0 without calling the builder.
            if (envelope == null)
            {
                return 0;
            }

            // Same layout as the spanning tree header, but flexibility is inserted at index 1, so
            // every later field shifts by one slot and the header grows to eight longs, 64 bytes.
            var attributes = new long[3 + 5];
            attributes[0] = _version;
            // Flexibility is carried as raw double bits; 0.5 becomes 0x3FE0000000000000.
            attributes[1] = BitConverter.DoubleToInt64Bits(flexibility);
            attributes[2] = 24;
            attributes[3] = BitConverter.DoubleToInt64Bits(envelope.XMin);
            attributes[4] = BitConverter.DoubleToInt64Bits(envelope.YMin);
            attributes[5] = BitConverter.DoubleToInt64Bits(envelope.XMax);
            attributes[6] = BitConverter.DoubleToInt64Bits(envelope.YMax);
            // BinaryWriter writes each long as 8 little-endian bytes, so the point count sits at
            // byte offset 56.
            attributes[7] = pointCount;
            using (var memoryStream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(memoryStream))
                {
                    for (var index = 0; index < attributes.Length; index++)
                    {
                        writer.Write(attributes[index]);
                    }

                    // Selects the Clusters algorithm and returns the builder's result unchanged.
                    return _findClustersBuilder.Preprocess(memoryStream.ToArray(), Algorithm.Clusters, CancellationCheck);
                }
            }
        }

        /// <summary>
        /// Cancellation check given to the builder; it returns true for every percentage.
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
                    var buffer = memoryStream.ToArray();

                    // Free the current GCHandle
                    FreeGCHandle();
                    // Allocate the buffer to keep pointer alive
                    _gcHandle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
                    // The address stays valid until the next call or disposal frees the handle.
                    return Marshal.UnsafeAddrOfPinnedArrayElement(buffer, 0);
                }
            }
        }

        /// <summary>
        /// Process results into a List of distinct cluster IDs.
        /// </summary>
        /// <returns></returns>
        public List<int> GetClustersIDs()
        {
            // Results come from the builder, which is given the same cancellation check.
            return _findClustersBuilder.GetClustersIDs(CancellationCheck);
        }

        private void FreeGCHandle()
        {
            if (_gcHandle.IsAllocated)
            {
                _gcHandle.Free();
            }
        }

        private void Dispose(bool disposing)
        {
            // Makes cleanup run once, even if Dispose is called again or the finalizer follows.
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                // Only on explicit disposal, because during finalization the builder may already
                // have been finalized.
                _findClustersBuilder.Finish();
            }

            // Runs on both paths, so a pinned buffer is released even when only the finalizer
            // runs.
            FreeGCHandle();
            _disposed = true;
        }

        /// <summary>
        /// Finalizer
        /// </summary>
        ~FindClusters()
        {
            Dispose(false);
        }

        /// <summary>
        /// Disposes object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Cleanup is already done, so the finalizer is skipped.
            GC.SuppressFinalize(this);
        }
    }
}
