using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4474
    {
        public static IEnumerable<TaggedItem<Point>> EnumerateVertices(FeatureSource source, PolylineGeometry polyline) => source.GetEntries(polyline);
    }
}
