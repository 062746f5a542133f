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

        private AllocateCallback accessor;

        public NativeEngine(Channel channel, ExportFormat format)
        {
            native = new Native((int)channel);
            algorithm = (Algorithm)format;
        }

        public void SetAccessor(AllocateCallback callback)
        {
            accessor = callback;
            native.SetAccessor(algorithm, () => callback());
        }

        // The engine's Finish (Dispose) drops the accessor; a codec used again after it, as a
        // converter is for each attribute group, hands it over anew before its input is read.
        public int Preprocess(byte[] header, FilterCallback filter)
        {
            if (accessor != null)
            {
                SetAccessor(accessor);
            }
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
