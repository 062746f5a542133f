using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class geg
    {
        public static Part[] zds(List<Part> segments) => segments.ToArray();
    }
}
