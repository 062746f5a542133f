using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class ImportPlanner
{
    public static KmlSchema eheu(ref List<KmlSchema>.Enumerator enumerator) => enumerator.Current;
}
