using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class GeometryEnumeratorFactory
    {
        public static List<Geometry2>.Enumerator GetEnumerator(List<Geometry2> geometries) => geometries.GetEnumerator();
    }
}
