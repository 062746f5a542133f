using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3884
    {
        public static void xmu(FeatureCodec codec, IEnumerable<Point> points) => codec.SetSource(points);
    }
}
