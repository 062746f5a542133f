/*
 * Passes a sequence of MapPoint2 geometries, and a fixed-layout header, to native code through a
 * NativeBridge, then reads back a list of integer ids. SetGeometries stores an enumerator and
 * registers GetNextGeometry as the provider. Each provider call serializes the next geometry into
 * a pinned byte array and returns its address. GeometryExporter keeps only one such buffer pinned
 * at a time. SetGeometries must run before the provider is invoked, because geometries_ is null
 * until then.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class GeometryExporter : IDisposable
    {
        const long HeaderVersion = 1L;

        public delegate bool ProgressCallback(
            int percents);

        /// <summary>
        /// Owns the native context; Dispose(true) resets it.
        /// </summary>
        NativeBridge bridge_ = new NativeBridge();

        /// <summary>
        /// Pins the buffer most recently returned by GetNextGeometry; it is freed on the next
        /// provider call or on Dispose.
        /// </summary>
        GCHandle pin_;
        /// <summary>
        /// Kept in a field so the delegate handed to native code stays referenced for the
        /// exporter's lifetime.
        /// </summary>
        NativeContext.GeometryProvider provider_;
        IEnumerator<MapPoint2> geometries_;

        public GeometryExporter()
        { }

        void RegisterProvider()
        {
            // Created once and reused, so repeated SetGeometries calls register the same delegate.
            if (provider_ == null)
                provider_ = new NativeContext.GeometryProvider(GetNextGeometry);

            bridge_.SetProgressCallback(provider_);
        }

        public void SetGeometries(IEnumerable<MapPoint2> geometries)
        {
            geometries_ = geometries.GetEnumerator();
            RegisterProvider();
        }

        public int WriteHeader(long count
            , double tolerance
            , Envelope3 extent
            )
        {
            // A null extent returns 0 without calling native code.
            if (extent == null)
                return 0;

            // Eight longs: version, tolerance, the constant 24, the four extent bounds, then
            // count.
            long[] args = new long[3 + 5];
            args[0] = HeaderVersion;
            // Doubles are stored as their raw 64-bit patterns so the whole header fits one long
            // array.
            args[1] = BitConverter.DoubleToInt64Bits(tolerance);
            args[2] = 24;
            args[3] = BitConverter.DoubleToInt64Bits(extent.XMin);
            args[4] = BitConverter.DoubleToInt64Bits(extent.YMin);
            args[5] = BitConverter.DoubleToInt64Bits(extent.XMax);
            args[6] = BitConverter.DoubleToInt64Bits(extent.YMax);
            args[7] = count;

            using (var memory = new MemoryStream())
            using (var writer = new BinaryWriter(memory))
            {
                int i = 0;
                // BinaryWriter writes each long as 8 little-endian bytes, so the header is 64
                // bytes.
                while (i < args.Length)
                    writer.Write(args[i++]);

                return bridge_.RunNative
                        (memory.ToArray()
                        , FieldTypeCode.GlobalID
                        , new NativeContext.FilterCallback(OnProgress)
                        );
            }
        }

        bool OnProgress(int percents)
        {
            // Ignores the percentage and always returns true.
            return true;
        }

        IntPtr GetNextGeometry()
        {
            // IntPtr.Zero tells the caller the sequence is exhausted.
            if (!geometries_.MoveNext())
                return IntPtr.Zero;

            var current = geometries_.Current;

            using (var memory = new MemoryStream())
            using (var writer = new BinaryWriter(memory))
            {
                writer.WritePart(current);

                byte[] data = memory.ToArray();

                // Unpinning here invalidates the pointer returned by the previous call.
                FreePin();

                pin_ = GCHandle.Alloc(data, GCHandleType.Pinned);

                // Address of the first byte, valid only while pin_ holds this array.
                var g = Marshal.UnsafeAddrOfPinnedArrayElement(data, 0);

                return g;
            }
        }

        public List<int> GetResultIds()
        {
            // May be null when the native read returns no data or a zero count.
            List<int> list = bridge_.ReadResultIds(new NativeContext.FilterCallback(OnProgress));

            return list;
        }

        void FreePin()
        {
            if (pin_.IsAllocated)
                pin_.Free();
        }

        bool is_disposed_;
        void Dispose(bool dispose)
        {
            // Makes repeated Dispose calls harmless.
            if (is_disposed_)
                return;

            // The bridge is reset only on explicit disposal, but the pin is freed either way.
            if (dispose)
                bridge_.Reset();

            FreePin();

            is_disposed_ = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
