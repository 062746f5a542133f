using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder174
{
    public static SimpleField fjgx(ref List<SimpleField>.Enumerator enumerator) => enumerator.Current;
}
