using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class PolygonListAppender
    {
        public static void och(List<Polygon> list, Polygon polygon) => list.Add(polygon);
    }
}
