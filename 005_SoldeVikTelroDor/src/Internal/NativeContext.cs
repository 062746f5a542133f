/*
 * The native geometry engine opened for one solver, the algorithm given with each call; runs on
 * the algorithms library's engine.
 */
using System;
using SoldeVik.Algorithms.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class NativeContext : IDisposable
    {
        public delegate IntPtr GeometryProvider();

        public delegate bool FilterCallback(int percents);

        private readonly Native native;

        public NativeContext(int solver)
        {
            native = new Native(solver);
        }

        public void SetProvider(FieldTypeCode code, GeometryProvider provider)
        {
            native.SetAccessor((Algorithm)code, () => provider());
        }

        public int Write(byte[] header, FieldTypeCode code, FilterCallback filter)
        {
            return native.Preprocess(header, (Algorithm)code, p => filter == null || filter(p));
        }

        public byte[] Read(FieldTypeCode code, FilterCallback filter)
        {
            return native.GetResultGeometry((Algorithm)code, p => filter == null || filter(p));
        }

        public byte[] Query(FieldTypeCode code, byte[] query, FilterCallback filter)
        {
            return native.GetQueryResult((Algorithm)code, query, p => filter == null || filter(p));
        }

        public void Dispose()
        {
            native.Finish();
        }
    }
}
