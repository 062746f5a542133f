using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class GeometryEnumerableAccessor
    {
        public static IEnumerator<NativeGeometry> GetEnumerator(IEnumerable<NativeGeometry> source) => source.GetEnumerator();
    }
}
