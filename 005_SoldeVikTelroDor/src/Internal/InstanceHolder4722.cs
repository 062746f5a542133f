using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder4722
{
    public static void eeqs(List<StyleSelector> list, StyleSelector item) => list.Add(item);
}
