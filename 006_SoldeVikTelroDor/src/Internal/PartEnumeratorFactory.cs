using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class PartEnumeratorFactory
    {
        public static List<SchemaData>.Enumerator GetEnumerator(List<SchemaData> schemaData) => schemaData.GetEnumerator();
    }
}
