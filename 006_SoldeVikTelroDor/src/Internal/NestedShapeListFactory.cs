using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class NestedShapeListFactory
    {
        public static List<Geometry2> GetGeometries(MultiGeometry multiGeometry) => multiGeometry.Geometries;
    }
}
