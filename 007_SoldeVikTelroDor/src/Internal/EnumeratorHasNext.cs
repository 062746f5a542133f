using System.Collections;

namespace SoldeVik.TelroDor.Internal;

internal static class EnumeratorHasNext
{
    public static bool Check(IEnumerator enumerator) => enumerator.MoveNext();
}
