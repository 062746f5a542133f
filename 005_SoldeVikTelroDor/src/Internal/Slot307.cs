using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class Slot307
{
    public static void cpfq(List<string> list, string item) => list.Add(item);
}
