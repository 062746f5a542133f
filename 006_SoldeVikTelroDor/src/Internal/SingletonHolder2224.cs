using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2224
    {
        public static IReadOnlyList<Part[]> xaa(GeometryBase geometry) => geometry.Parts;

        public static IReadOnlyList<Part[]> GetParts(GeometryBase geometry) => geometry.Parts;
    }
}
