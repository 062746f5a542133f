using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder3272
{
    public static void dvie(List<int> list, int value) => list.Add(value);
}
