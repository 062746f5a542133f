using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder184
{
    public static StyleSelector fjhr(ref List<StyleSelector>.Enumerator enumerator) => enumerator.Current;
}
