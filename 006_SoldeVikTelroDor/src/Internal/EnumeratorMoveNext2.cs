using System.Collections;

namespace SoldeVik.TelroDor.Internal
{
    internal static class EnumeratorMoveNext2
    {
        public static bool MoveNext(IEnumerator enumerator) => enumerator.MoveNext();
    }
}
