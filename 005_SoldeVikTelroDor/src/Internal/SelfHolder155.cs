using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder155
{
    public static int fjfl(List<SchemaData> items) => items.Count;
}
