using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder4618
{
    public static void cugw(List<string> list, IEnumerable<string> items) => list.AddRange(items);
}
