using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class geh
    {
        public static int zdu(List<Part[]> parts) => parts.Count;
    }
}
