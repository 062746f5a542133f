using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder189
{
    public static SimpleData fjib(ref List<SimpleData>.Enumerator enumerator) => enumerator.Current;
}
