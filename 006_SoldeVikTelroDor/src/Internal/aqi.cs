using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class aqi
    {
        public static IEnumerable<Polygon> obn(PolylinePolygonBuilder builder) => builder.EnumeratePolygons();
    }
}
