using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder171
{
    public static List<SimpleData> fjgr(int capacity) => new List<SimpleData>(capacity);
}
