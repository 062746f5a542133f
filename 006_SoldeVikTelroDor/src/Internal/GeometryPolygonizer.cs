using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class GeometryPolygonizer
    {
        public static IEnumerable<Segment> nqs(Polygon polygon) => polygon?.Parts.SelectMany(part => part) ?? Enumerable.Empty<Segment>();
    }
}
