using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class PartCursor
    {
        public static SchemaData GetCurrent(ref List<SchemaData>.Enumerator enumerator) => enumerator.Current;
    }
}
