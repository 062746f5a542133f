/*
 * Hands points to the native engine on demand and runs a distance search against them.
 * ProcessRecords stores an enumerator and registers a callback, and the engine pulls each point
 * through _continueMarker. That method serializes the point into a pinned buffer and returns its
 * address. WriteRecord sends the search request, and ReadIds decodes the matching identifiers. The
 * callback reads the enumerator that ProcessRecords sets, so that call comes first.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class NativeRecordBuffer : IDisposable
    {
        const long NATIVE_VERSION = 1L;

        public delegate bool ProgressCallback(int percents);

        public NativeRecordBuffer()
        {
        }

        void InitCallback()
        {
            // The delegate is created once and kept in a field, so repeated ProcessRecords calls
            // reuse it and the field keeps it reachable while native code holds it.
            if (_nativeCallback == null)
                _nativeCallback = new Codec.HandleCallback(_continueMarker);
            _table.SetCallback(_nativeCallback);
        }

        public void ProcessRecords(IEnumerable<Point> points)
        {
            _enumerator = points.GetEnumerator();
            InitCallback();
        }

        public int WriteRecord(long id, double distance, Envelope2 extent)
        {
            // A null extent sends nothing and returns 0.
            if (extent == null)
                return 0;

            // The request is eight longs: version, distance, the fixed value 24, the four extent
            // bounds and the id. The doubles are converted by DoubleToBytes, so the stream written
            // below is 64 bytes.
            long[] data = new long[] { NATIVE_VERSION, BitConverter.DoubleToInt64Bits(distance), 24L, BitConverter.DoubleToInt64Bits(extent.MinX), BitConverter.DoubleToInt64Bits(extent.MinY), BitConverter.DoubleToInt64Bits(extent.MaxX), BitConverter.DoubleToInt64Bits(extent.MaxY), id };
            using (var ms = new MemoryStream())
            using (var bw = new BinaryWriter(ms))
            {
                foreach (long value in data)
                    bw.Write(value);

                byte[] centerData = ms.ToArray();
                return _table.Process(centerData, ExportFormat.Markers, new Codec.CodecContext(Continue));
            }
        }

        /// <summary>
        /// Returns true for every value and serves as the context for both Process and ReadIdList.
        /// </summary>
        bool Continue(int val)
        {
            return true;
        }

        IntPtr _continueMarker()
        {
            // IntPtr.Zero tells the engine the points have run out.
            if (!_enumerator.MoveNext())
                return IntPtr.Zero;

            byte[] continueMarkerData;
            IntPtr continueMarker;
            var val = _enumerator.Current;
            using (var ms = new MemoryStream())
            using (var bw = new BinaryWriter(ms))
            {
                bw.WriteEntry(val);

                continueMarkerData = ms.ToArray();
                // The previous point's handle is freed before the new buffer is pinned, so at most
                // one buffer is pinned at a time. Each returned address stays valid until the next
                // callback or disposal.
                ClearContinueMarker();
                _continueMarkerHandle = GCHandle.Alloc(continueMarkerData, GCHandleType.Pinned);
                continueMarker = Marshal.UnsafeAddrOfPinnedArrayElement(continueMarkerData, 0);
            }
            return continueMarker;
        }

        public List<int> ReadIds()
        {
            return _table.ReadIdList(new Codec.CodecContext(Continue));
        }

        void ClearContinueMarker()
        {
            if (_continueMarkerHandle.IsAllocated)
                _continueMarkerHandle.Free();
        }

        void Destroy(bool disposing)
        {
            // Repeated Dispose calls do nothing after the first.
            if (_disposed)
                return;

            // The table is closed only on explicit disposal, while the pinned handle is freed in
            // every case.
            if (disposing)
            {
                _table.Close();
            }
            ClearContinueMarker();
            _disposed = true;
        }

        public void Dispose()
        {
            Destroy(true);
            GC.SuppressFinalize(this);
        }

        ProgressCallback _progressCallback;
        GCHandle _continueMarkerHandle;
        Codec.HandleCallback _nativeCallback;
        IEnumerator<Point> _enumerator;
        bool _disposed;
        NativeTable _table = new NativeTable();
        readonly Dictionary<object, int> _featureErrors = new Dictionary<object, int>();
    }

    internal sealed class NativeTable
    {
        public NativeTable()
        {
        }

        public void SetCallback(Codec.HandleCallback callback)
        {
            _codec.SetCallback(ExportFormat.Markers, callback);
        }

        public int Process(byte[] data, ExportFormat format, Codec.CodecContext context)
        {
            return _codec.Apply(data, format, context);
        }

        public List<int> ReadIdList(Codec.CodecContext context)
        {
            // A null read gives null rather than an empty list.
            byte[] data = _codec.Fetch(ExportFormat.Markers, context);
            if (data == null)
                return null;

            List<int> ids = null;
            using (var reader = new BinaryReader(new MemoryStream(data)))
            {
                // The reply is an Int32 count followed by that many Int32 ids; a zero count also
                // gives null.
                int count = reader.ReadInt32();
                if (count == 0)
                    return null;

                ids = new List<int>(count);
                for (int i = 0; i < count; i++)
                    ids.Add(reader.ReadInt32());
            }
            return ids;
        }

        public void Close()
        {
            _codec.Dispose();
        }

        readonly Codec _codec = new Codec(0);
    }
}
