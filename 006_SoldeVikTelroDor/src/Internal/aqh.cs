using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class aqh
    {
        public static void obl(PolylinePolygonBuilder builder, List<Polyline> polylines) => builder.TryAddPolylines(polylines);
    }
}
