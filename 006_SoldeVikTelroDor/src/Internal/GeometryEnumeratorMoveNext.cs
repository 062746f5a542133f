using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class GeometryEnumeratorMoveNext
    {
        public static bool MoveNext(ref List<Geometry2>.Enumerator enumerator) => enumerator.MoveNext();
    }
}
