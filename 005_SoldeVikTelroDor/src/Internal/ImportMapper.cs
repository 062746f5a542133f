using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class ImportMapper
{
    public static List<KmlSchema>.Enumerator ehes(List<KmlSchema> list) => list.GetEnumerator();
}
