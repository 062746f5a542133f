using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder122
{
    public static List<KmlSchema> fjcx() => new List<KmlSchema>();
}
