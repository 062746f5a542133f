/*
 * The native geometry engine opened for one solver and one algorithm; runs on the algorithms
 * library's engine.
 */
using System;
using SoldeVik.Algorithms.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class GeometryHandle : IDisposable
    {
        public delegate IntPtr NextGeometryCallback();

        public delegate bool ReadCallback(int percents);

        private readonly Native native;

        private readonly Algorithm algorithm;

        public GeometryHandle(ValueKindCode valueKind, FieldTypeCode fieldType)
        {
            native = new Native((int)valueKind);
            algorithm = (Algorithm)fieldType;
        }

        public void SetAccessor(NextGeometryCallback callback)
        {
            native.SetAccessor(algorithm, () => callback());
        }

        public int Preprocess(byte[] header, ReadCallback filter)
        {
            return native.Preprocess(header, algorithm, p => filter(p));
        }

        public byte[] GetResult(ReadCallback filter)
        {
            return native.GetResultGeometry(algorithm, p => filter(p));
        }

        public byte[] Query(byte[] data, ReadCallback filter)
        {
            return native.GetQueryResult(algorithm, data, p => filter(p));
        }

        public void Dispose()
        {
            native.Finish();
        }
    }
}
