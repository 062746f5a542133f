using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class ged
    {
        public static List<Part> zdm() => new List<Part>();
    }
}
