using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SchemaEnumeratorMoveNext
    {
        public static bool MoveNext(ref List<Schema>.Enumerator enumerator) => enumerator.MoveNext();
    }
}
