/*
 * The native geometry engine opened for one channel and one format; runs on the algorithms
 * library's engine.
 */
using System;
using SoldeVik.Algorithms.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class NativeEngine : IDisposable
    {
        public delegate bool FilterCallback(int percents);

        public delegate IntPtr AllocateCallback();

        private readonly Native native;

        private readonly Algorithm algorithm;

        public NativeEngine(Channel channel, ExportFormat format)
        {
            native = new Native((int)channel);
            algorithm = (Algorithm)format;
        }

        public void SetAccessor(AllocateCallback callback)
        {
            native.SetAccessor(algorithm, () => callback());
        }

        public int Preprocess(byte[] header, FilterCallback filter)
        {
            return native.Preprocess(header, algorithm, p => filter(p));
        }

        public byte[] GetResult(FilterCallback filter)
        {
            return native.GetResultGeometry(algorithm, p => filter(p));
        }

        public byte[] Query(byte[] data, FilterCallback filter)
        {
            return native.GetQueryResult(algorithm, data, p => filter(p));
        }

        public void Dispose()
        {
            native.Finish();
        }
    }
}
