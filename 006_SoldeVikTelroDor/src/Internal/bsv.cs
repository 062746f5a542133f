using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class bsv
    {
        public static List<StyleMap> qgq() => new List<StyleMap>();
    }
}
