using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class MapPointListFactory
    {
        public static List<MapPoint> Create(List<Coordinate> coordinates, bool includeZ) => coordinates.ToMapPoints(includeZ);
    }
}
