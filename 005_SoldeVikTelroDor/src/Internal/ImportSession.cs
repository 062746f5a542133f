using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class ImportSession
{
    public static bool ehey(ref List<KmlSchema>.Enumerator enumerator) => enumerator.MoveNext();
}
