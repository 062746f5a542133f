using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class PartMoveNext
    {
        public static bool MoveNext(ref List<SchemaData>.Enumerator enumerator) => enumerator.MoveNext();
    }
}
