/*
 * The native geometry engine opened for one channel; runs on the algorithms library's engine.
 */
using System;
using SoldeVik.Algorithms.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class Codec : IDisposable
    {
        public delegate IntPtr HandleCallback();

        public delegate bool CodecContext(int percents);

        private readonly Native native;

        public Codec(int channel)
        {
            native = new Native(channel);
        }

        public void SetCallback(ExportFormat format, HandleCallback callback)
        {
            native.SetAccessor((Algorithm)format, () => callback());
        }

        public int Apply(byte[] data, ExportFormat format, CodecContext context)
        {
            return native.Preprocess(data, (Algorithm)format, p => context == null || context(p));
        }

        public byte[] Fetch(ExportFormat format, CodecContext context)
        {
            return native.GetResultGeometry((Algorithm)format, p => context == null || context(p));
        }

        public byte[] Query(ExportFormat format, byte[] data, CodecContext context)
        {
            return native.GetQueryResult((Algorithm)format, data, p => context == null || context(p));
        }

        public void Dispose()
        {
            native.Finish();
        }
    }
}
