using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4124
    {
        public static void xoq(GeometryConverter converter, IEnumerable<PolylineGeometry> geometries) => converter.SetGeometries(geometries);
    }
}
