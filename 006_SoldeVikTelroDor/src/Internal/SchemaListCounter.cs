using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SchemaListCounter
    {
        public static int GetCount(List<Schema> schemas) => schemas.Count;
    }
}
