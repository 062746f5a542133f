using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder176
{
    public static bool fjhb(ref List<SimpleField>.Enumerator enumerator) => enumerator.MoveNext();
}
