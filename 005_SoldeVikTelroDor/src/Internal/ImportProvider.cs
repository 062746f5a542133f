using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class ImportProvider
{
    public static int eheq(List<KmlSchema> list) => list.Count;
}
