using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class PointCollectionEnumerator
    {
        public static IEnumerator<MapPoint> GetEnumerator(ReadOnlyPointCollection points) => points.GetEnumerator();
    }
}
