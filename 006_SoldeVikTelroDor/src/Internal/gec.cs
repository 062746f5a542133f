using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class gec
    {
        public static void zdk(List<Part[]> parts, Part[] part) => parts.Add(part);
    }
}
