using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4004
    {
        public static void xns(GeometryCodec4 codec, IEnumerable<Point> points) => codec.SetFeatures(points);
    }
}
