using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3214
    {
        public static IEnumerable<Polygon> xhq(Polygon polygon, SpatialReference spatialReference) => polygon.ToPartPolygons(spatialReference);
    }
}
