using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class gee
    {
        public static void zdo(List<Part> segments, Part segment) => segments.Add(segment);
    }
}
