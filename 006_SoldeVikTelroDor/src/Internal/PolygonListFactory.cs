using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class PolygonListFactory
    {
        public static List<Polygon> oba() => new List<Polygon>();
    }
}
