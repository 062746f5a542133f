using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class Slot305
{
    public static List<string> cpfm() => new List<string>();
}
