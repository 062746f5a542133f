using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class geb
    {
        public static List<Part[]> zdi() => new List<Part[]>();
    }
}
