using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder164
{
    public static List<StyleSelector> fjgd(int capacity) => new List<StyleSelector>(capacity);
}
